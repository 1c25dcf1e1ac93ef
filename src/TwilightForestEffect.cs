/*
 * Matches the lighting and the dawn and dusk ray objects to the biome's time of day, updating on
 * each DayNightChange event and resetting the light intensity when destroyed.
 */
using UnityEngine;

public class TwilightForestEffect : MonoBehaviour {

	private Block DawnStone;
	private Block DuskStone;
	public GameObject DawnRay;
	public GameObject DuskRay;

	void Start () {
		BiomeController.DayNightChange += UpdateEffect;
		// Applies the current state right away rather than waiting for the next event.
		UpdateEffect ();
	}

	void UpdateEffect()
	{
		bool isDay = BiomeController.CurrentTimeOfDay == TimeOfDay.Day;

		if (isDay)
			MasterLightScript.Instance.ResetLightIntensity ();
		else
			MasterLightScript.Instance.FadeLightIntensity (1, 0.5f, false);

		DuskRay.SetActive (!isDay);
		DawnRay.SetActive (isDay);
	}

	void OnDestroy()
	{
		MasterLightScript.Instance.ResetLightIntensity ();
		BiomeController.DayNightChange -= UpdateEffect;
	}
}
