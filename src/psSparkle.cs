/*
 * Shows a sparkle effect colored to the current block whenever the biome's block material updates.
 * It hides the effect for non-rare blocks or before game data has loaded.
 */
using UnityEngine;

public class psSparkle : MonoBehaviour
{
    public ParticleSystem particleSystemSparkle;

    public ParticleSystem glowParticleSystemSparkle;

    Gradient currentBlockGradient = new Gradient();

    public AudioClip discoverGem;

    void Start()
    {
        // Refreshes the particle system data upon load
        BiomeController.BlockMaterialUpdate -= RefreshParticleSystem;
        // Removing before adding means this instance's handler is never registered twice.
        BiomeController.BlockMaterialUpdate += RefreshParticleSystem;
    }

    void OnDestroy()
    {
        // Stops listening for block material updates
        BiomeController.BlockMaterialUpdate -= RefreshParticleSystem;
    }

    /// <summary>
    /// Refreshes Particle System Effects for Sparkles
    /// </summary>
    private void RefreshParticleSystem()
    {
        if (GameData.loadSucceeded && BlockLevelManager.BlockDataDict[BiomeController.CurrentBiome.currentBlock.BlockType].isRareBlock)
        {
            BlockScriptableObject blockPalette = BlockLevelManager.Instance.GetBlockResource(BiomeController.CurrentBiome.currentBlock.BlockType);

            // A rare block without sparkle colors changes nothing, so the sparkle keeps its
            // previous state.
            if(blockPalette.HasSparkleColors)
            {
                AudioManager.Play(discoverGem);   // Add Sound for when a gem block pops

                particleSystemSparkle.gameObject.SetActive(true);

                var colors = particleSystemSparkle.colorOverLifetime;
                colors.color = blockPalette.gradientColor;

                // The module variable is reused: assigning the glow system's colorOverLifetime and
                // then setting its color gives both systems the same gradient.
                colors = glowParticleSystemSparkle.colorOverLifetime;
                colors.color = blockPalette.gradientColor;
            }
        }
        else
        {
            particleSystemSparkle.gameObject.SetActive(false);
        }
    }
}
