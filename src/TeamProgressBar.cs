using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>One team's bar on the team leaderboard: its share of all the teams' score.</summary>
public class TeamProgressBar : MonoBehaviour
{
    public int TeamID;
    /// <summary>Marks the team the player chose.</summary>
    public Image TeamStar;
    public Image FillImage;
    public TextMeshProUGUI PercentText;

    public float Progress { get; private set; }

    /// <summary>Shows the share (0 to 1) as the bar's fill and as a percent.</summary>
    public void UpdateProgress(float progress)
    {
        Progress = progress;
        if (FillImage != null)
        {
            FillImage.fillAmount = progress;
        }
        if (PercentText != null)
        {
            PercentText.text = progress.ToString("P0");
        }
    }
}
