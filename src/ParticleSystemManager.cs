/*
 * Scene singleton that keeps biome gravity in step with biome changes and spawns one-off particle
 * prefabs for creep explosions and pickaxe unlocks. Start subscribes to
 * BiomeController.BiomeChange and also runs the handler once, so the biome present at load is
 * applied too.
 */
using UnityEngine;

public class ParticleSystemManager : MonoBehaviour
{
    static ParticleSystemManager _instance;

    public static ParticleSystemManager Instance
    {
        get
        {
            return _instance;
        }
    }

    [SerializeField]
    GameObject CreepParticleSystem;

    [SerializeField]
    GameObject PickUnlockStars;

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
        BiomeController.BiomeChange += OnBiomeChange;

        OnBiomeChange();
    }

    private void OnBiomeChange()
    {
        UpdateGravity();
    }

    private void UpdateGravity()
    {
        // Moon, Ocean and Mars keep whatever CurrentBiomeGravity already holds, while every other
        // biome is reset to 9.8 before GameData applies it.
        if(BiomeController.CurrentBiome.biomeLocation != Biomes.Moon && BiomeController.CurrentBiome.biomeLocation != Biomes.Ocean && BiomeController.CurrentBiome.biomeLocation != Biomes.Mars)
        {
            GameData.CurrentBiomeGravity = 9.8f;
        }

        GameData.UpdateGravity();
    }

    public void OnCreepExplosion()
    {
        if(GameData.gfxQualitySetting > 0)
        {
            Instantiate(CreepParticleSystem);
        }
    }

    public void OnPickaxeUnlock()
    {
        Instantiate(PickUnlockStars);
    }
}
