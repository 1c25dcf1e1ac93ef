using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows the logo of the team TeamID names.</summary>
public class TeamImageHelper : MonoBehaviour
{
    public int TeamID;
    public Image TeamImageInstance;

    private void OnEnable()
    {
        UpdateImage();
    }

    /// <summary>An unknown TeamID leaves the previous logo.</summary>
    public void UpdateImage()
    {
        TeamDefinition teamDefinition = TeamManager.Instance.GetTeamDefinitionForID(TeamID);
        if (teamDefinition != null && TeamImageInstance != null)
        {
            TeamImageInstance.sprite = teamDefinition.teamLogo;
        }
    }
}
