/*
 * Swaps a material's main texture to match the active pickaxe's wrapped glow level, now and on
 * each upgrade.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickaxeLevelMaterialHelper : MonoBehaviour
{
    public Material MaterialInstance;
    public List<Texture> LevelTextures = new List<Texture>();

    private void Start()
    {
        // Subscribing before the first check keeps later upgrades from being missed.
        PickaxeController.PickaxeUpgraded += CheckPickaxeLevel;
        CheckPickaxeLevel();
    }

    private void OnDestroy()
    {
        PickaxeController.PickaxeUpgraded -= CheckPickaxeLevel;
    }

    private void CheckPickaxeLevel()
    {
        int level = PickaxeController.GetWrapAroundLevelForGlow(PickaxeController.GetLevel(PickaxeController.ActivePickaxe));
        // Levels are 1-based. Level 3 uses LevelTextures[2], and only if at least 3 textures
        // exist; otherwise the texture is left unchanged.
        if (LevelTextures.Count > (level - 1))
        {
            MaterialInstance.mainTexture = LevelTextures[level - 1];
        }
    }
}
