/*
 * Keeps at most one effect object per block type in a static registry, where a newer instance
 * destroys the one it replaces. Its child effect is shown only while the current biome's block
 * matches its type, and the object destroys itself on any biome change.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockEffectGameObject : MonoBehaviour
{
    public BlockIndex blockIndexAffinity;
    public GameObject biomeChildEffect;

    public static Dictionary<BlockIndex, GameObject> blockEffectsSpawned = new Dictionary<BlockIndex, GameObject>();

    private void Awake()
    {
        // Destroy is deferred to the end of the frame, so the old object still exists for a
        // moment. Removing its key first lets Add succeed without a duplicate-key exception.
        if (blockEffectsSpawned.ContainsKey(blockIndexAffinity))
        {
            Destroy(blockEffectsSpawned[blockIndexAffinity]);
            blockEffectsSpawned.Remove(blockIndexAffinity);
        }

        blockEffectsSpawned.Add(blockIndexAffinity, gameObject);
    }

    private void Start()
    {
        BiomeController.BlockMaterialUpdate -= CheckForBlockUpdate;
        BiomeController.BlockMaterialUpdate += CheckForBlockUpdate;
        CheckForBlockUpdate();

        BiomeController.BiomeChange -= BiomeChangeUpdate;
        BiomeController.BiomeChange += BiomeChangeUpdate;
    }

    private void OnDestroy()
    {
        BiomeController.BiomeChange -= BiomeChangeUpdate;
        BiomeController.BlockMaterialUpdate -= CheckForBlockUpdate;
    }

    private void CheckForBlockUpdate()
    {
        biomeChildEffect.SetActive(BiomeController.CurrentBiome.currentBlock.BlockType == blockIndexAffinity);
    }

    private void BiomeChangeUpdate()
    {
        Destroy(gameObject);
    }
}
