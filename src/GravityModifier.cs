/*
 * On start, stores its value as either the biome or the pickaxe gravity in GameData, then has
 * GameData recompute the current gravity.
 */
using UnityEngine;

public class GravityModifier : MonoBehaviour {
	public bool IsBiomeGravity;
	public float GravityModifierValue;

	private void Start() {
		if (IsBiomeGravity) {
			GameData.CurrentBiomeGravity = GravityModifierValue;
		} else {
			GameData.CurrentPickaxeGravity = GravityModifierValue;
		}
		
		GameData.UpdateGravity();
	}
}
