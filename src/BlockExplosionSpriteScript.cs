/*
 * Emits a particle burst with a given material and keeps the particle gravity scaled to the game's
 * current gravity through the GameData.GravityChanged event.
 */
using UnityEngine;

public class BlockExplosionSpriteScript : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem thisParticleSystem;
	
	private Renderer thisParticleRenderer;
	
	private ParticleSystem.MinMaxCurve gravityValue;

	private ParticleSystem.MainModule mainmodule;
	
	private void Start() {
		thisParticleRenderer = thisParticleSystem.GetComponent<Renderer>();
		// Gives this renderer its own Material instance at start instead of the asset it shares.
		thisParticleRenderer.sharedMaterial = new Material(thisParticleRenderer.sharedMaterial);

		// MainModule is a handle, so setting its properties later changes the particle system
		// itself.
		mainmodule = thisParticleSystem.main;
		GameData.GravityChanged += CheckGravityConditions;
		CheckGravityConditions();
	}
	
	/// <summary>
	/// Unsubscribes so the static event does not call into a destroyed object.
	/// </summary>
	private void OnDestroy() {
		GameData.GravityChanged -= CheckGravityConditions;
	}

	private void CheckGravityConditions() {
		// Example: gravity 9.8 gives a multiplier of 1, and 4.9 gives 0.5.
		mainmodule.gravityModifierMultiplier = GameData.CurrentGravity / 9.8f;
	}

	public void EmitBlock(Material materialToUse) {
		if (!GameData.isBlockBreakDisabled) {
			thisParticleRenderer.sharedMaterial = materialToUse;
			thisParticleSystem.Play();
		}
	}
	
}
