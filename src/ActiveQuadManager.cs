/*
 * Applies wall materials to the tile renderers under this object according to a block's break
 * type. Only one instance is kept: the first one stores itself in a static field in Awake, and
 * later copies destroy their own GameObject. The static ChangeBlockWallMaterial first stops any
 * running texture cycle and resets the shared offset helper. It then sets materials either through
 * the three renderer lists or through the QuadTileScript children gathered by _populateAllQuads,
 * and finally signals BiomeController. _populateAllQuads must run before the RandomStiched and
 * OffsetAnimated modes can reach any tile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActiveQuadManager : MonoBehaviour {
	
	private static ActiveQuadManager _instance;

	/// <summary>
	/// Filled by _populateAllQuads; while it is empty, ChangeAllRandomly and ChangeAllForOffest
	/// change no tile.
	/// </summary>
	public List<QuadTileScript> allQuads = new List<QuadTileScript>();

	/// <summary>
	/// Together the three lists are everything ChangeAllQuads covers; only the ThreeStiched roll of
	/// 1 gives each list its own material.
	/// </summary>
	public List<Renderer> TopLayers;
	public List<Renderer> SecondFromTopLayers;
	public List<Renderer> RemainingQuads;

	/// <summary>
	/// Index of the rolled material, kept on the instance and reused by both random branches.
	/// </summary>
	private int randomBlockFormationRoll;

	public MaterialOffsetHelper globalMaterialOffsetHelper;

	public static ActiveQuadManager Instance {
		get { return _instance; }
	}
	
	void Awake() {
		if (_instance != null) {
			Destroy(gameObject);
			return;
		}

		_instance = this;
	}

	public void _populateAllQuads() {
		allQuads.Clear();
		// GetComponentsInChildren also returns a QuadTileScript on this object itself and, by
		// default, skips inactive children.
		allQuads = new List<QuadTileScript>(GetComponentsInChildren<QuadTileScript>());
	}

	/// <summary>
	/// Iterates allQuads, so it reaches nothing until _populateAllQuads has run.
	/// </summary>
	public void _setReferencesOfAllChildren() {
		foreach(QuadTileScript child in allQuads) {
			child._setReferences();
		}
	}

	/// <summary>
	/// Works through _instance, so it needs an Awake to have run first.
	/// </summary>
	public static void ChangeBlockWallMaterial(Block blockToUse) {
		// Stopping the coroutine first keeps an earlier Animated block from overwriting the new
		// material on its next step; the reset then turns off an earlier offset scroll.
		_instance.StopAnimatingTexture();
		_instance.resetAllStates();

		if (blockToUse.BlockBreakType == BlockBreakType.ThreeStiched) {
			// The integer Random.Range excludes its maximum, so with three materials the roll is
			// 0, 1 or 2.
			_instance.randomBlockFormationRoll = UnityEngine.Random.Range(0, blockToUse.BlockWallMaterial.Count);

			// A roll of 1 splits the wall into three layers, which needs at least three materials.
			if (_instance.randomBlockFormationRoll == 1) {
				_instance.ChangeSectionQuads(_instance.TopLayers, blockToUse.BlockWallMaterial[0]);
				_instance.ChangeSectionQuads(_instance.SecondFromTopLayers, blockToUse.BlockWallMaterial[1]);
				_instance.ChangeSectionQuads(_instance.RemainingQuads, blockToUse.BlockWallMaterial[2]);
			} else {
				// If the rolled material is the blacklisted one, the roll moves: 0 goes to the
				// last index and any other roll goes to 0. For example, with three materials a
				// blacklisted roll of 2 becomes 0.
				if (blockToUse.BlockWallMaterialBlacklist != null && blockToUse.BlockWallMaterial[_instance.randomBlockFormationRoll] == blockToUse.BlockWallMaterialBlacklist) {
					if (_instance.randomBlockFormationRoll == 0) {
						_instance.randomBlockFormationRoll = blockToUse.BlockWallMaterial.Count - 1;
					} else {
						_instance.randomBlockFormationRoll = 0;
					}
				}
				_instance.ChangeAllQuads(blockToUse.BlockWallMaterial[_instance.randomBlockFormationRoll]);
			}
		} else if (blockToUse.BlockBreakType == BlockBreakType.Alternative) {
			_instance.randomBlockFormationRoll = UnityEngine.Random.Range (0, blockToUse.BlockWallMaterial.Count);
			_instance.ChangeAllQuads(blockToUse.BlockWallMaterial [_instance.randomBlockFormationRoll]);
			// BlockBreakEffect.changeMat reads this so that the fragments match the wall that was
			// shown.
			blockToUse.LastBlockWallSet = blockToUse.BlockWallMaterial [_instance.randomBlockFormationRoll];
		} else if (blockToUse.BlockBreakType == BlockBreakType.Animated) {
			// Material 0 is set at once so the wall shows before the first wait of the cycle.
			_instance.ChangeAllQuads(blockToUse.BlockWallMaterial[0]);
			_instance.StartCoroutine(_instance.AnimateTexture(blockToUse.BlockWallMaterial));
		} else if (blockToUse.BlockBreakType == BlockBreakType.RandomStiched) {
			_instance.ChangeAllRandomly(blockToUse.BlockWallMaterial);
		} else if (blockToUse.BlockBreakType == BlockBreakType.OffsetAnimated) {
			_instance.ChangeAllForOffest(blockToUse.materialOffsetRate, blockToUse.BlockWallMaterial[0]);
		} else {
			_instance.ChangeAllQuads(blockToUse.BlockWallMaterial[0]);
		}

		BiomeController.SignalBlockMaterialUpdate();
	}

	IEnumerator AnimateTexture(List<Material> materials) {
		// The coroutine walks a copy, so a change to the block's list cannot break the foreach
		// while it is paused between materials.
		List<Material> newMaterials = new List<Material>(materials);

		// Loops until StopAllCoroutines in StopAnimatingTexture ends it. Each material stays for
		// 0.25 s, so three materials give a 0.75 s cycle.
		while (true) {
			foreach (Material mat in newMaterials) {
				ChangeAllQuads(mat);
				yield return new WaitForSeconds(0.25f);
			}
		}
	}

	private void StopAnimatingTexture() {
		StopAllCoroutines();
	}

	private void resetAllStates() {
		globalMaterialOffsetHelper.ResetOffset();
		globalMaterialOffsetHelper.enabled = false;
	}

	/// <summary>
	/// Sets the material through each QuadTileScript rather than the renderer lists, then the
	/// helper scrolls that one material by offsetRate.
	/// </summary>
	private void ChangeAllForOffest(Vector2 offsetRate, Material materialToUse) {
		foreach (QuadTileScript childScript in allQuads) {
			childScript.SetMaterial(materialToUse);
		}
		
		globalMaterialOffsetHelper.enabled = true;
		globalMaterialOffsetHelper.SetOffset(materialToUse, offsetRate);
	}

	private void ChangeAllRandomly(List<Material> materialsToRandomlyUse) {
		foreach (QuadTileScript childScript in allQuads) {
			// Every tile gets its own roll, so neighbouring tiles can differ.
			childScript.SetMaterial(materialsToRandomlyUse[UnityEngine.Random.Range(0, materialsToRandomlyUse.Count)]);
		}
	}
	
	private void ChangeAllQuads(Material materialToUse) {
		ChangeSectionQuads(TopLayers, materialToUse);
		ChangeSectionQuads(SecondFromTopLayers, materialToUse);
		ChangeSectionQuads(RemainingQuads, materialToUse);
	}
	
	private void ChangeSectionQuads(List<Renderer> renderersToModify, Material materialToChange) {
		for (int i = 0; i < renderersToModify.Count; i++) {
			// sharedMaterial assigns the same Material object to every renderer instead of
			// creating a per-renderer copy.
			renderersToModify[i].sharedMaterial = materialToChange;
		}
	}
}
