/*
 * Keeps a list of equipment data assets and, when the singleton initializes, builds a lookup from
 * each equipment key to its asset. An editor-time method fills that list from Resources, sorts it
 * by the key's numeric value and points every item inside each asset back at that asset. It must
 * run before initialization for the lookup to see the assets.
 */
using System.Collections.Generic;
using Fentetix;
using UnityEngine;
using System.Linq;

[CreateAssetMenu(menuName = "PickCrafter/PPSEquipmentManagerData")]
public class PPSEquipmentManagerData : ScriptableSingleton<PPSEquipmentManagerData> {

    public Dictionary<PPSEquipment, PPSEquipmentData> allPPSEquipmentData = new Dictionary<PPSEquipment, PPSEquipmentData>();
    public List<PPSEquipmentData> ppsEquipmentDataCollection;

    protected override void OnInit() {
        base.OnInit();

	PopulatePPSEquipmentData();
    }

    private void PopulatePPSEquipmentData() {
  	// Clearing first lets the lookup be rebuilt without keys from an earlier build lingering.
  	allPPSEquipmentData.Clear();

	foreach (var data in ppsEquipmentDataCollection) {
	    // When two assets share a key, the first in list order wins and later ones are ignored.
	    if (!allPPSEquipmentData.ContainsKey(data.ppsEquipment)) {
		allPPSEquipmentData.Add(data.ppsEquipment, data);
	    }
	}
    }

    public void PopulatePPSEquipmentDataEditor() {
	var loadedPPSEquipmentData = Resources.LoadAll<PPSEquipmentData>("ScriptableObjects/PPSEquipmentData");
	this.ppsEquipmentDataCollection = new List<PPSEquipmentData>(loadedPPSEquipmentData);

        this.ppsEquipmentDataCollection = ppsEquipmentDataCollection.OrderBy(o => (int)o.ppsEquipment).ToList();
	foreach (var ppsEquipmentData in ppsEquipmentDataCollection) {
		foreach (var ppsItem in ppsEquipmentData.ppsEquipments) {
			ppsItem.parentPPSEquipment = ppsEquipmentData;
		}
	}
    }
}
