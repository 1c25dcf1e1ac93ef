/*
 * Each time the object is enabled, moves it to layer 10 at quality setting 1 or layer 0 at setting
 * 2; other settings leave its layer unchanged.
 */
using UnityEngine;

public class SingleCubeExplosionScript : MonoBehaviour {
	
	private int triggerCount;
	
	private void OnEnable() {
        if (GameData.gfxQualitySetting == 1) {
	        gameObject.layer = 10;
        } else if (GameData.gfxQualitySetting == 2) {
	        gameObject.layer = 0;
        }
    }
}
