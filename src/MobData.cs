using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One creature's definition (one entry of MobManagerData): where and how often it appears, how
/// it moves and sounds, how many taps it takes, and the blocks it drops. It also keeps the mobs
/// of its kind that are on screen, so the controller can ask whether one is active or clear them.
/// </summary>
public class MobData : ScriptableObject
{
    /// <summary>Where the mob's prefab would be loaded from; missing art comes back blank.</summary>
    public const string PrefabPathPrefix = "Prefabs/Mobs/";
    public const string TexturePathPrefix = "Textures/Mobs/";
    public const string AudioPathPrefix = "Audio/Mobs/";

    public MobType MobType;
    public bool IsABossMob;

    // Where and how often: weight = base + Luck × luck weight, rebuilt by MobControllerNew.
    public List<Biomes> BiomeAffinities = new List<Biomes>();
    public int BaseMobWeight;
    public float BaseMobLuckWeight;
    public int CurrentMobWeight;
    public bool AvailableDuringEventOnly;
    public bool SummonableByAnything;
    public List<SpecialEvent> SpecialEventAffinities = new List<SpecialEvent>();
    /// <summary>The mobs this one stands in for while its season is active.</summary>
    public List<MobType> MobsReplaced = new List<MobType>();

    // Taps and time.
    public int TotalTapHealth = 1;
    public int TapHealthPerWave = 1;
    public float Duration = 3f;
    public MobAnimationType MobAnimation;
    /// <summary>The pickaxes that defeat the mob with one tap.</summary>
    public List<Pickaxe> PickaxesWeakAgainst = new List<Pickaxe>();
    public float SpinSpeed;
    public float ScreenYRangePercent = 50f;
    public bool ShouldFlipBasedOnXOrigination;

    // Look and sound.
    public Sprite[] MobDefaultTexture = new Sprite[0];
    public Sprite[] MobHitTexture = new Sprite[0];
    public Color DefaultColor = Color.white;
    public Color HitColor = Color.red;
    public AnimationClip[] AnimationClips;
    public bool PlayAllIntroEffects;
    public AudioClip[] IntroEffect = new AudioClip[0];
    public AudioClip[] HitEffects = new AudioClip[0];
    public AudioClip DeathEffect;
    public AudioClip FailEffect;
    public AudioClip FailFadeOutEffect;
    public AudioClip EndExplosionEffect;
    public GameObject EndEffect;
    public bool SpawnEndEffectAtHit;

    // Drops.
    public bool ShouldAwardCurrency = true;
    public List<BlockIndexQuantityMap> BlockRewards = new List<BlockIndexQuantityMap>();
    /// <summary>Dropped instead of BlockRewards while one of the mob's seasons is active.</summary>
    public List<BlockIndexQuantityMap> EventBlockRewards = new List<BlockIndexQuantityMap>();

    readonly List<GameObject> activeMobs = new List<GameObject>();

    /// <summary>
    /// The drop table: the event table while one of SpecialEventAffinities is the active season
    /// and the mob has one, else the regular table.
    /// </summary>
    public List<BlockIndexQuantityMap> GetBlockRewards()
    {
        if (EventBlockRewards != null && EventBlockRewards.Count > 0 && SpecialEventAffinities != null
            && SpecialEventAffinities.Contains(EventController.ACTIVE_SEASON))
            return EventBlockRewards;
        return BlockRewards;
    }

    /// <summary>
    /// Brings one mob of this kind on screen: the prefab is instantiated, given the spawn ranges
    /// (it starts at the left range and leaves by the right one; MobGameObject may swap them) and
    /// this data, and announced through MobControllerNew.OnMobSummoned.
    /// </summary>
    public void Summon(Vector3[] leftRange, Vector3[] rightRange, Vector3[] rotations)
    {
        GameObject mob = Instantiate(LoadPrefab());
        mob.name = MobType.ToString();
        MobGameObject mobGameObject = mob.GetComponent<MobGameObject>();
        mobGameObject.startPositionRanges = (Vector3[])leftRange.Clone();
        mobGameObject.endPositionRanges = (Vector3[])rightRange.Clone();
        mobGameObject.StartRotationAngles = (Vector3[])rotations.Clone();
        mobGameObject.SetMobData(this);
        activeMobs.Add(mob);
        MobControllerNew.FireMobSummonEvent(mob);
    }

    /// <summary>Forgets a mob of this kind that is leaving the screen.</summary>
    public void CleanUpMob(GameObject mob)
    {
        activeMobs.Remove(mob);
    }

    /// <summary>Removes every mob of this kind from the screen, awarding nothing.</summary>
    public void ClearMob()
    {
        foreach (GameObject mob in activeMobs)
        {
            if (mob != null)
                Destroy(mob);
        }
        activeMobs.Clear();
    }

    /// <summary>True while a mob of this kind is on screen.</summary>
    public bool IsMobActive()
    {
        activeMobs.RemoveAll(mob => mob == null);
        return activeMobs.Count > 0;
    }

    /// <summary>
    /// Gives the art the asset would reference: a blank placeholder sprite and sound for each
    /// list the data leaves empty, so the random picks always find one.
    /// </summary>
    public void LoadPlaceholderArt()
    {
        if (MobDefaultTexture == null || MobDefaultTexture.Length == 0)
            MobDefaultTexture = new[] { Resources.Load<Sprite>(TexturePathPrefix + MobType) };
        if (IntroEffect == null || IntroEffect.Length == 0)
            IntroEffect = new[] { Resources.Load<AudioClip>(AudioPathPrefix + MobType + "Intro") };
        if (HitEffects == null || HitEffects.Length == 0)
            HitEffects = new[] { Resources.Load<AudioClip>(AudioPathPrefix + MobType + "Hit") };
    }

    /// <summary>
    /// The mob's prefab. With no prefab shipped, the blank placeholder is given what the prefab
    /// holds: a sprite, a 2D collider to be tapped, and MobGameObject wired to both and given the
    /// pickaxes the mob is weak against.
    /// </summary>
    GameObject LoadPrefab()
    {
        GameObject prefab = Resources.Load<GameObject>(PrefabPathPrefix + MobType);
        MobGameObject mobGameObject = prefab.GetComponent<MobGameObject>();
        if (mobGameObject == null)
        {
            mobGameObject = prefab.AddComponent<MobGameObject>();
            mobGameObject.MobSpriteRenderer = prefab.GetComponent<SpriteRenderer>() ?? prefab.AddComponent<SpriteRenderer>();
            mobGameObject.thisCollider = prefab.GetComponent<Collider2D>() ?? prefab.AddComponent<BoxCollider2D>();
            mobGameObject.PickaxesWeakAgainst = PickaxesWeakAgainst;
            mobGameObject.OnMobHit = new UnityEngine.Events.UnityEvent();
        }
        return prefab;
    }
}
