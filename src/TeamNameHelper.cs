/*
 * Shows localized team names and animates a team pick. The name helper looks up its team id in
 * TeamManager and sets its text from the definition's localization term whenever it is enabled or
 * given a new id. The random helper steps a logo helper and a name helper through a list of teams
 * with growing delays, then settles on a fixed team and raises OnComplete.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;


public class TeamNameHelper : MonoBehaviour
{

	public int TeamID;
	
	public TextMeshProUGUI TeamTextInstance;


	private void OnEnable()
	{
		UpdateText();
	}

	public void UpdateText()
	{
		// TeamManager.Instance must exist; an unknown id leaves the current text unchanged.
		TeamDefinition teamDefinition = TeamManager.Instance.GetTeamDefinitionForID(TeamID);
		
		if(teamDefinition != null)
		{
			TeamTextInstance.text = ScriptLocalization.Get(teamDefinition.term);
		}
	}

	public void UpdateText(int newTeamId)
	{
		TeamID = newTeamId;
		UpdateText();
	}

}

/*
================================================================================================================
[/summary]
	Class that takes a list of teams and randomly changes the values on both the name and logo ends with the correct 
	on on completion 
[/summary]
================================================================================================================
 */
public class TeamRandomHelper: MonoBehaviour{

	public TeamImageHelper teamLogo;
	public TeamNameHelper teamText;
	
	public List<TeamDefinition> TeamDefinitionsToCycle = new List<TeamDefinition>();

	public TeamDefinition endSelectedTeam;

	public float delayBetweenChangeStart = 0.05f;
	public float delayBetweenChangeEnd = 1f;

	public float rouletteDuration = 2;

	public AnimationCurve lerpCurve;

	public AudioClip onChangeSFX;

	public UnityEngine.Events.UnityEvent OnComplete;

	public void StartRoullette()
	{
		StartCoroutine(startRandomRoulette());
	}

	System.Collections.IEnumerator startRandomRoulette()
	{
		// Unscaled time keeps the spin at normal pace while Time.timeScale is changed or zero.
		float startTime = Time.unscaledTime;
		float timeDiff = Time.unscaledTime - startTime;
		float delayForChange = 0;
		int index = 0;
		TeamDefinition teamDefinition = null;
		
		while (timeDiff < rouletteDuration)
		{
			timeDiff = Time.unscaledTime - startTime;
			float percentDone = timeDiff / rouletteDuration;

			percentDone = lerpCurve.Evaluate(percentDone);

			// Each wait blends from the start delay to the end delay by the curve value, and
			// Mathf.Lerp clamps t to 0..1. Example: start 0.05, end 1 and a curve value of 0.5
			// give a 0.525 second wait.
			delayForChange = Mathf.Lerp(delayBetweenChangeStart, delayBetweenChangeEnd, percentDone);
			// The list needs at least one team; the index wraps to 0 after the last one.
			teamDefinition = TeamDefinitionsToCycle[index++];
			if (index >= TeamDefinitionsToCycle.Count)
			{
				index = 0;
			}

			AudioManager.Play(onChangeSFX, 0);

			teamLogo.TeamID = teamDefinition.id;
			teamLogo.UpdateImage();
			
			teamText.TeamID = teamDefinition.id;
			teamText.UpdateText();
			
			yield return new WaitForSecondsRealtime(delayForChange);
		}

		// endSelectedTeam must be set; it is shown last no matter where the cycle stopped.
		teamLogo.TeamID = endSelectedTeam.id;
		teamLogo.UpdateImage();
			
		teamText.TeamID = endSelectedTeam.id;
		teamText.UpdateText();
		
		OnComplete.Invoke();
	}
}
