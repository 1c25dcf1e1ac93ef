/*
 * Scene singleton that drives a set of chest particle systems. It reskins their particles with
 * block break meshes and materials, sets their emission rate by chest size, and plays, stops or
 * clears them all together.
 */
using System.Collections.Generic;
using UnityEngine;

public class psChest : MonoBehaviour
{
    static psChest _instance;
    public static psChest Instance
    {
        get
        {
            return _instance;
        }
    }

    public static psChest instance;
    public ParticleSystem[] ChestParticleSystems;

    public ParticleSystemRenderer[] ChestParticleRenderers;

    List<Renderer> ChestRenderers = new List<Renderer>();//for caching references

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);

            return;
        }

        _instance = this;
    }

    void Start()
    {
        // Loops over ChestParticleSystems but reads ChestParticleRenderers, so the renderer array
        // needs at least as many entries; the cached list ends up with one renderer per particle
        // system.
        for (int i = 0; i < ChestParticleSystems.Length; i++)
        {
            ChestRenderers.Add(ChestParticleRenderers[i].GetComponent<Renderer>());
        }
    }

    private BlockScriptableObject tempBlockScriptableObject;

    public void SetBlockParticleSystems(BlockIndex[] blockIndexs)
    {
        // Only the shorter of the two arrays is used, so 5 block indexes with 3 renderers reskin
        // the first 3. ChestRenderers is filled in Start, so this depends on Start having run.
        var count = Mathf.Min(blockIndexs.Length, ChestParticleRenderers.Length);

        for (int i = 0; i < count; i++)
        {
            tempBlockScriptableObject = BlockLevelManager.Instance.GetBlockResource(blockIndexs[i]);

            // A block with no resource leaves that slot's previous mesh and material in place.
            if (null != tempBlockScriptableObject)
            {
                ChestParticleRenderers[i].mesh = tempBlockScriptableObject.BlockBreakMesh;
                ChestRenderers[i].sharedMaterial = tempBlockScriptableObject.BlockBreakMaterial[0];
            }
        }
    }

    public void adjustEmissionRate(ChestSize size)
    {
        // Silver chests emit at 15 per particle system, and every other size at 5.
        if (size == ChestSize.silver)
            emissionRate(15);
        else
            emissionRate(5);
    }
    void emissionRate(int rate)
    {
        for (int i = 0; i < ChestParticleSystems.Length; i++)
        {
            ChestParticleSystems[i].emissionRate = rate;
        }
    }
    public void play()
    {
        for (int i = 0; i < ChestParticleSystems.Length; i++)
        {
            ChestParticleSystems[i].Play();
        }
    }

    public void stop()
    {
        for (int i = 0; i < ChestParticleSystems.Length; i++)
        {
            ChestParticleSystems[i].Stop();
        }
    }
    public void clear()
    {
        for (int i = 0; i < ChestParticleSystems.Length; i++)
        {
            ChestParticleSystems[i].Clear();
        }
    }
}
