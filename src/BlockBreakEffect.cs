/*
 * Drives the fragment burst shown when a block breaks. changeMat gives every fragment the broken
 * block's mesh and material. startAnimation resets, activates and throws the fragments, then
 * schedules the object's return to ResourceManager.BlockExplosionPool. Meanwhile FixedUpdate
 * pushes the fragments with a gravity force that can follow the device tilt. Because the object is
 * pooled, it is deactivated rather than destroyed, after a wait that depends on pickaxe power and
 * biome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockBreakEffect : MonoBehaviour
{
	public GameObject ParticleSystemEnchantToSpawn;
	public List<Rigidbody> kidletteBodies = new List<Rigidbody>();

	public List<MeshFilter> kidletteMeshFilters = new List<MeshFilter>();

	public List<Transform> enchantPositionTransforms;

	private float secondsToWaitBeforeEnd;

	private void FixedUpdate() {
		if (GameData.isBlockBreakDisabled) {
			return;
		}
		//normal gravity

		Vector3 gravityVector = new Vector3(0, GameData.CurrentGravity * -1, 0);

		// The gyroscope path runs only when the device has one and the quality setting is above 1;
		// otherwise gravity points straight down.
		if (SystemInfo.supportsGyroscope && GameData.gfxQualitySetting > 1)
		{
			gravityVector.x = Input.gyro.gravity.x * GameData.CurrentGravity;
			gravityVector.y = Input.gyro.gravity.y * GameData.CurrentGravity;
			gravityVector.z = Input.gyro.gravity.z * GameData.CurrentGravity * -1;
			
			// When the tilt would pull fragments out of the screen while the device is not tilted
			// upward past 0.2, gravity falls back to straight down; a gyro y above 0.2 turns the y
			// force upward.
			if (gravityVector.z > 0 && Input.gyro.gravity.y < 0.2f)
			{
				gravityVector.z = 0;
				gravityVector.y = GameData.CurrentGravity * -1;
			}
			else
			{
				if (Input.gyro.gravity.y > 0.2f)
					gravityVector.y = GameData.CurrentGravity;
			}
			
			// A zero vector would leave fragments floating, so it falls back to downward gravity.
			if (gravityVector == Vector3.zero)
				gravityVector = Vector3.down * GameData.CurrentGravity;
		}

		for (int i = 0; i < kidletteBodies.Count; i++) {
			// Null entries are skipped rather than pushed.
			if (kidletteBodies[i] != null) {
				kidletteBodies[i].AddForce(gravityVector);
			}
		}
	}
	
	public void startAnimation() {
		for (int i = 0; i < kidletteBodies.Count; i++) {
			// Pooled fragments keep their last motion, so velocity is cleared before each reuse;
			// the random spin is at most 1 rad/s.
			kidletteBodies[i].velocity = Vector3.zero;
			kidletteBodies[i].angularVelocity = UnityEngine.Random.insideUnitSphere;
			kidletteBodies[i].gameObject.SetActive(true);
		}

		if ((AbilityController.AbilityCollection[AbilityType.EnchantSpell] as EnchantSpell).IsCurrentlyEnchanted) {
			foreach(Transform enchantPos in enchantPositionTransforms) {
				// Each enchant particle object is parented to its position transform.
				Instantiate<GameObject>(ParticleSystemEnchantToSpawn, enchantPos);
			}
		}

		for (int i = 0; i < kidletteBodies.Count; i++) {
			// The same two numbers set the world position and the impulse, so a fragment placed at
			// x = 1.5 is also pushed +1.5 along x, and every fragment starts at z = -0.5 with a -2
			// impulse.
			float xForwardForce = UnityEngine.Random.Range(-1f, 2f);
			float yUpForce = UnityEngine.Random.Range(-1f, 2f);
			kidletteBodies[i].transform.position = new Vector3(xForwardForce, yUpForce, -0.5f);
			kidletteBodies[i].AddForce(xForwardForce, yUpForce, -2, ForceMode.Impulse);
		}
		
		StartCoroutine(endblockExplosionEffect());
	}

	private IEnumerator endblockExplosionEffect () {
		// The wait is 1 s while the instant-break power is active and 2.5 s otherwise; Ocean, or
		// Moon without active power, overrides it to 4 s.
		secondsToWaitBeforeEnd = 0f;
		if (PickaxePowerController.IsActive && PickaxePowerController.InstantBlockBreakEnabled) {
			secondsToWaitBeforeEnd = 1f;
		} else {
			secondsToWaitBeforeEnd = 2.5f;
		}
		
		if (BiomeController.CurrentBiome.biomeLocation == Biomes.Ocean || (BiomeController.CurrentBiome.biomeLocation == Biomes.Moon && !PickaxePowerController.IsActive)) {
			secondsToWaitBeforeEnd = 4f;
		}
		yield return new WaitForSeconds(secondsToWaitBeforeEnd);

		// The object is deactivated before it is handed back to the pool.
		gameObject.SetActive(false);
		ResourceManager.BlockExplosionPool.Add(gameObject);
	}
	
	
	public void changeMat(Block blockExploded) {
		if (blockExploded.BlockType == BlockIndex.Cheese && !Achievements.AlreadyUnlocked(Achievements.AcIds.FindCheese)) {
			// The cheese cue is skipped only when the power is Active and the pickaxe is Yogg at
			// the same time.
			if (PickaxePowerController.CurrentPowerState != PickaxePowerController.PowerState.Active || PickaxeController.ActivePickaxe != Pickaxe.Yogg) {
				AudioManager.Play(ResourceManager.AudioLabel.CheeseFinding, 0f);
				ResourceManager.imagePulse.ShowIndicatorSprite(BlockLevelManager.BlockDataDict[BlockIndex.Cheese].Icon, 0);
			}
		}

		for (int i = 0; i < kidletteMeshFilters.Count; i++) {
			kidletteMeshFilters[i].sharedMesh = blockExploded.BlockMesh;

			// Alternative blocks with more than one break material reuse the wall material
			// ActiveQuadManager stored; every other case uses break material 0.
			if (blockExploded.BlockBreakType == BlockBreakType.Alternative && blockExploded.BlockBreakMaterial.Count > 1 && blockExploded.LastBlockWallSet != null) {
				kidletteMeshFilters[i].gameObject.GetComponent<Renderer>().sharedMaterial = blockExploded.LastBlockWallSet;
			} else {
				kidletteMeshFilters[i].gameObject.GetComponent<Renderer>().sharedMaterial = blockExploded.BlockBreakMaterial[0];
			}
		}
	}
}
