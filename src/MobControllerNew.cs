/*
 * Spawns wandering mobs on a timer and records their defeats. Start rebuilds the mob tables from
 * MobManagerData, works out spawn points from the tap area's corners, and starts the
 * "MobController" timer that calls MobRoll. A roll first tries a chest creep, then picks a biome
 * mob by weight. MobDataCollection and MobDataBiomeCollection are static and rebuilt whole by
 * UpdateMobData, which runs again on special-event updates and before each weighted pick, so
 * weights follow the active season and the Luck stat. Static wrappers reach the private methods
 * through Instance, which Awake sets.
 */
using Fentetix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MobControllerNew : MonoBehaviour
{
    public static event Action<MobType> OnMobDefeated;
    public static event Action<MobType> OnMobFailed;
    public static event Action<GameObject> OnMobSummoned;

    /// <summary>
    /// Set in Awake; every static wrapper below goes through it, so they need this component to
    /// have awoken.
    /// </summary>
    public static MobControllerNew Instance;


    /// <summary>
    /// One entry per MobType; UpdateMobData uses Add, so a MobType listed twice in mobDataList
    /// throws.
    /// </summary>
    private static Dictionary<MobType, MobData> MobDataCollection = new Dictionary<MobType, MobData>();
    /// <summary>
    /// Index 0 holds the lower y bound and index 1 the upper y bound of the spawn band at the left
    /// edge; the right-edge array below uses the same layout.
    /// </summary>
    private UnityEngine.Vector3[] LeftScreenSpawnRanges = new UnityEngine.Vector3[2];
    private UnityEngine.Vector3[] RightScreenSpawnRanges = new UnityEngine.Vector3[2];

    /// <summary>
    /// A mob goes into the list of every biome in its BiomeAffinities, so one MobData can sit in
    /// several lists.
    /// </summary>
    private static Dictionary<Biomes, List<MobData>> MobDataBiomeCollection = new Dictionary<Biomes, List<MobData>>();
    /// <summary>
    /// Z rotations of -30 and 30 degrees, handed to Summon with the two spawn ranges.
    /// </summary>
    private UnityEngine.Vector3[] ScreenSpawnRotations = new UnityEngine.Vector3[2];

    private Vector2 dropBlockSize;

    /// <summary>
    /// Rebuilds first so the weights reflect the current Luck and season, then hands back the live
    /// dictionary; a later rebuild replaces it with a new one rather than changing this one.
    /// </summary>
    public static Dictionary<MobType, MobData> GetAllMobData()
    {
        Instance.UpdateMobData();
        return MobDataCollection;
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The tables must exist before ClearAllMobs, which walks MobDataCollection.
        UpdateMobData();
        CalculateScreenPositionsToSpawn();

        // The timer is named so OnDestroy can stop it with the same key.
        TimerController.AddStartTimer("MobController", GameBalance.gameBalance.mobRollInterval, GameBalance.gameBalance.mobRollInterval,
            true, () =>
            {
                MobRoll();
            });

        EventController.OnSpecialEventUpdate += UpdateMobData;
        ClearAllMobs();
    }

    // The roll's timer and the season's handler are static: they go with this object.
    void OnDestroy()
    {
        TimerController.Stop("MobController");
        EventController.OnSpecialEventUpdate -= UpdateMobData;
    }

    private void CalculateScreenPositionsToSpawn()
    {
        UnityEngine.Vector3[] corners = new UnityEngine.Vector3[4];
        // Unity fills the corners as bottom-left, top-left, top-right, bottom-right, which is the
        // indexing used below.
        TapClickArea.rectTransform.GetWorldCorners(corners);
        // The vertical offset is half the sum of the absolute bottom and top corners, the
        // half-height of the spawn band.
        float yMobOffset = (Mathf.Abs(corners[0].y) + Mathf.Abs(corners[1].y)) / 2;
        float xSideScreen = corners[0].x;
        // In landscape with a boss present, the left spawn x moves to the world x of the screen's
        // bottom-left pixel instead of the tap area's edge.
        if (GUIextensions.IsLandscape && BossControllerNew.Instance.GetCurrentBoss())
        {
            xSideScreen = CameraController.GetCameraOfType(CameraController.CameraType.Main).ScreenToWorldPoint(new UnityEngine.Vector3(0, 0)).x;
        }
        // The band centre is the sum of bottom and top y, and the range is that sum minus and plus
        // the offset. Example: bottom -4 and top 2 give offset 3 and sum -2, so the band runs from
        // -5 to 1.
        LeftScreenSpawnRanges[0] = new UnityEngine.Vector3(xSideScreen, corners[1].y + corners[0].y - yMobOffset, corners[0].z);
        LeftScreenSpawnRanges[1] = new UnityEngine.Vector3(xSideScreen, corners[1].y + corners[0].y + yMobOffset, corners[0].z);
        RightScreenSpawnRanges[0] = new UnityEngine.Vector3(corners[2].x, corners[3].y + corners[2].y - yMobOffset, corners[2].z);
        RightScreenSpawnRanges[1] = new UnityEngine.Vector3(corners[2].x, corners[3].y + corners[2].y + yMobOffset, corners[2].z);
        ScreenSpawnRotations[0] = new UnityEngine.Vector3(0, 0, -30);
        ScreenSpawnRotations[1] = new UnityEngine.Vector3(0, 0, 30);
    }

    private void UpdateMobData()
    {
        // Fresh dictionaries replace the old ones, so references handed out earlier by
        // GetAllMobData keep the old contents.
        MobDataCollection = new Dictionary<MobType, MobData>();
        MobDataBiomeCollection = new Dictionary<Biomes, List<MobData>>();
        List<MobType> mobsToBeReplaced = new List<MobType>();

        // get list of mobs to be replaced
        foreach (MobData data in ScriptableSingleton<MobManagerData>.Instance.mobDataList)
        {
            // Only an event-only mob tied to the active season replaces others; the types it lists
            // are gathered without duplicates.
            if (data.MobsReplaced.Count > 0 && data.AvailableDuringEventOnly && data.SpecialEventAffinities.Contains(EventController.ACTIVE_SEASON))
            {
                foreach (MobType mobType in data.MobsReplaced)
                {
                    if (!mobsToBeReplaced.Contains(mobType))
                        mobsToBeReplaced.Add(mobType);
                }
            }
        }

        // A zero weight keeps a mob out of weighted rolls, but it still goes into both tables.
        // Other weights are truncated to int: base 10, Luck 3 and luck weight 0.5 give 11.
        foreach (MobData data in ScriptableSingleton<MobManagerData>.Instance.mobDataList)
        {
            // ignore mobs that are event only or those that are being replaced
            if ((data.AvailableDuringEventOnly && !data.SpecialEventAffinities.Contains(EventController.ACTIVE_SEASON)) || mobsToBeReplaced.Contains(data.MobType))
                data.CurrentMobWeight = 0;
            else
                data.CurrentMobWeight = (int)(data.BaseMobWeight + StatController.CalculatedStats[Stat.Luck] * data.BaseMobLuckWeight);

            MobDataCollection.Add(data.MobType, data);

            // A mob with null affinities is only in MobDataCollection and never comes up in a
            // biome roll.
            if (data.BiomeAffinities != null)
            {
                foreach (Biomes biome in data.BiomeAffinities)
                {
                    if (!MobDataBiomeCollection.ContainsKey(biome))
                    {
                        MobDataBiomeCollection.Add(biome, new List<MobData>());
                    }
                    MobDataBiomeCollection[biome].Add(data);
                }
            }
        }
    }

    /// <summary>
    /// Forcing skips both the active-mob check and the chance roll.
    /// </summary>
    public static void IntervalMobRoll()
    {
        Instance.MobRoll(true);
    }
    private void MobRoll(bool force = false)
    {
        // see if we should spawn a mob this roll
        if (IsMobActive() && !force)
            return;

        // Spawn points are recomputed on every roll because the landscape and boss state can
        // change between rolls.
        CalculateScreenPositionsToSpawn();
        // The MobSpawn stat is in percent: a base of 0.1 plus a stat of 5 gives a 0.15 chance.
        double mobRollChanceThisRoll = GameBalance.gameBalance.mobRollChance + (StatController.CalculatedStats[Stat.MobSpawn] / 100);

        if (ResourceManager.rand.NextDouble() <= mobRollChanceThisRoll || force)
        {
            // The chest creep is tried first; if it spawns, no biome mob is rolled.
            if (rollForChestCreep()) return; // prevents summoning 2 mobs
            // summon mob or not
            summonRandomMobFromBiome(BiomeController.CurrentBiome.biomeLocation);
        }
    }

    /// <summary>
    /// forced only reaches SummonMob; the IsSummonable and tutorial gate still applies even when
    /// forced.
    /// </summary>
    private bool rollForChestCreep(bool forced = false)
    {
        if (!IsSummonable() || !TutorialController.ChestDiscoveryEnabled()) return false;

        bool allChestsOpened = true;
        bool chestClosed = false;
        foreach (var chest in M8.SingletonBehaviour<ChestController>.instance.chests)
        {
            // A closed slot holds no chest (its chest was opened); any slot still holding a chest
            // makes allChestsOpened false.
            if (chest.chestState == ChestState.closed) chestClosed = true;
            else if (chest.chestState != ChestState.closed) { allChestsOpened = false; }
        }

        // With no closed slot, a chest creep can never appear.
        if (!chestClosed) return false; //don't summon mob

        // ChestMobSpawn is also in percent and is added to the base chance.
        double chestMobRollChance = GameBalance.gameBalance.chestMobChance + (StatController.CalculatedStats[Stat.ChestMobSpawn] / 100);
        // The chance is multiplied by 6 when every slot is closed, no chest waiting in any.
        if (allChestsOpened) chestMobRollChance *= 6;
        if (ResourceManager.rand.NextDouble() <= chestMobRollChance)
        {
            // CreepChest goes through the SummonMob coroutine, so the summon happens on a later
            // frame.
            SummonMob(MobType.CreepChest, 1, forced);
            return true; // Chest creep summoned
        }

        return false;
    }

    public static void SummonRandomMobFromBiome(Biomes biomeLocation, bool force = false)
    {
        Instance.summonRandomMobFromBiome(biomeLocation, force);
    }
    public static void FireMobSummonEvent(GameObject mobGameObject)
    {
        OnMobSummoned?.Invoke(mobGameObject);
    }

    /// <summary>
    /// force skips the IsSummonable gate only; a biome with no list summons nothing.
    /// </summary>
    private void summonRandomMobFromBiome(Biomes biomeLocation, bool force = false)
    {
        // ignore if pop is active or no non root gui screens are active
        if (!IsSummonable() && !force)
            return;

        // add special event mobs
        if (MobDataBiomeCollection.ContainsKey(biomeLocation) && MobDataBiomeCollection[biomeLocation] != null)
        {
            // Weights are refreshed here so the sum below matches the current Luck and season.
            UpdateMobData();
            int totalWeight = 0;
            foreach (MobData data in MobDataBiomeCollection[biomeLocation])
            {
                totalWeight += data.CurrentMobWeight;
            }
            // Next returns a value from 0 up to totalWeight - 1. If every weight is 0 the roll is
            // 0, no mob passes the check below, and nothing is summoned.
            int summonWeight = ResourceManager.rand.Next(0, totalWeight);

            // Walks the cumulative weights. Example: weights 5, 3 and 2 with a roll of 6: 6 is not
            // below 5, leaving 1, and 1 is below 3, so the second mob is picked.
            foreach (MobData data in MobDataBiomeCollection[biomeLocation])
            {
                if (summonWeight < data.CurrentMobWeight)
                {
                    // The event check runs before the chosen mob spawns and may add a Leaf on top
                    // of it.
                    CheckSpecialEventMobSummon();
                    data.Summon(LeftScreenSpawnRanges, RightScreenSpawnRanges, ScreenSpawnRotations);

                    break;
                }
                else
                {
                    summonWeight -= data.CurrentMobWeight;
                }
            }
        }
    }

    // Summon Event specific mobs 
    void CheckSpecialEventMobSummon()
    {
        // During Harvest a Leaf is summoned 60% of the time, unforced and after an 8-second delay.
        float summonTotalChance = 0.6f;
        if (EventController.ACTIVE_SEASON == SpecialEvent.Harvest)
        {
            if (UnityEngine.Random.Range(0f, 1f) < summonTotalChance)
                SummonMob(MobType.Leaf, 1, false, 8f);
        }
    }

    /// <summary>
    /// Summoning from the store forces both the chest-creep summon and the biome pick past
    /// IsSummonable.
    /// </summary>
    public void SummonMobFromStore()
    {
        if (rollForChestCreep(true)) return;
        summonRandomMobFromBiome(BiomeController.CurrentBiome.biomeLocation, true);
    }

    public static void SummonRandomMobNoWeights(bool shouldIncludeSpecialEventMobs)
    {
        Instance.summonRandomMobNoWeights(shouldIncludeSpecialEventMobs);
    }
    /// <summary>
    /// Picks uniformly among the eligible mobs and ignores weights and biome lists.
    /// </summary>
    private void summonRandomMobNoWeights(bool shouldIncludeSpecialEventMobs)
    {
        List<MobData> mobDatasToSummonAmongst = new List<MobData>();
        CalculateScreenPositionsToSpawn();

        foreach (MobData data in MobDataCollection.Values)
        {
            // remove the Mob if it is locked in a coming soon biome
            if (data.BiomeAffinities.Count > 0)
            {
                // Only the first affinity decides whether the mob's biome is open.
                var currentBiome = M8.SingletonBehaviour<BiomeController>.instance.GetBiomeScriptableObjectData(data.BiomeAffinities[0]);

                if (currentBiome.IsComingSoon || currentBiome.CanGetBlocksFromIt() == false) continue;
            }

            // remove mobs that can either be summoned by anything or don't require the event
            if (!(data.AvailableDuringEventOnly && !shouldIncludeSpecialEventMobs && !data.SummonableByAnything)
                && data.BaseMobWeight != 0)
            {
                mobDatasToSummonAmongst.Add(data);
            }
        }

        // Random.Range with int arguments excludes the upper bound; if nothing qualified, the
        // index 0 on an empty list throws.
        mobDatasToSummonAmongst[UnityEngine.Random.Range(0, mobDatasToSummonAmongst.Count)].Summon(LeftScreenSpawnRanges, RightScreenSpawnRanges, ScreenSpawnRotations);
    }

    /// <summary>
    /// Spawn points are computed now, and the coroutine runs on Instance, so it stops if that
    /// object is destroyed.
    /// </summary>
    public static void SummonMob(MobType mobType, int quantity = 1, bool force = false, float delaySeconds = 0f, float delayBetweenMobSpawn = 0f)
    {
        Instance.CalculateScreenPositionsToSpawn();
        Instance.StartCoroutine(Instance.summonMob(mobType, quantity, force, delaySeconds, delayBetweenMobSpawn));
    }

    // if you want to summon an event mob outside of the event, when ignoring biome weights & event locks
    private IEnumerator summonMob(MobType mobType, int quantity, bool force, float delaySeconds, float delayBetweenMobSpawn)
    {
        // The gate is checked only once; later mobs in the batch spawn even if the state changes
        // during the waits.
        if (!IsSummonable() && !force)
            yield break;

        yield return new WaitForSeconds(delaySeconds);
        WaitForSeconds delayWaitForSeconds = new WaitForSeconds(delayBetweenMobSpawn);
        // Mobs in a batch are 0.25 seconds apart unless delayBetweenMobSpawn is positive.
        WaitForSeconds defaultDelay = new WaitForSeconds(0.25f);

        for (int i = 0; i < quantity; i++)
        {
            // Indexing throws if mobType has no entry in MobDataCollection.
            MobDataCollection[mobType].Summon(LeftScreenSpawnRanges, RightScreenSpawnRanges, ScreenSpawnRotations);
            if (delayBetweenMobSpawn > 0)
                yield return delayWaitForSeconds;
            else
                yield return defaultDelay;
        }
    }

    /// <summary>
    /// True only when none of the blockers hold. In portrait, any non-root screen blocks summoning
    /// until the player has at least 5 creep wins.
    /// </summary>
    private bool IsSummonable() {
        return !(BossControllerNew.BossActive || UIReturnRewardScreen.RewardGUIActive || UIFestiveEggPopup.EggsShown
                || !ResourceManager.mainGUI.isDefaultGUI() || ResourceManager.PopupViewController.PopupActive()
                || UIScreenManager.Instance.ClickBlockerActive()
                || !TutorialController.SkillTreeEnabled()
                || ((!GUIextensions.IsLandscape && RecordsController.GetIntRecord(Record.MobCreepWins) < 5) && (UIScreenManager.Instance.HasActiveNonRootScreen()))
                || (PickaxePowerController.IsActive && PickaxeController.ActivePickaxe == Pickaxe.Retro));
    }

    public static MobData GetMobData(MobType mobType)
    {
        // Returns null for a type not in the current tables, and callers here check for that.
        if (MobDataCollection.ContainsKey(mobType))
        {
            return MobDataCollection[mobType];
        }

        return null;
    }

    public static int AwardBlocksFromMob(BlockIndex blockToAward, int quantity, bool skipMobAdder)
    {
        // The stat is truncated before it is added: 3 plus a stat of 2.7 gives 5.
        if (!skipMobAdder)
            quantity = quantity + (int)StatController.CalculatedStats[Stat.MobDropAdder];

        // The adjusted count is returned so the caller sees what was actually granted.
        GameData.AddBlockToInventory(blockToAward, quantity, false);
        return quantity;
    }

    // Update tracking for Records 
    public static void UpdateMobTrackers(MobType mobDefeated)
    {
        bool mobTypeAchievement = false;

        // special event achievement progress
        MobData mobData = GetMobData(mobDefeated);
        // Each event the mob is tied to gets one more defeat, indexed by the event's int value.
        if (mobData != null && mobData.SpecialEventAffinities != null)
        {
            foreach (var evnt in mobData.SpecialEventAffinities)
            {
                GameData.eventMobsDefeated[(int)evnt]++;
            }
        }

        // basic records
        switch (mobDefeated)
        {
            case MobType.Asteroid:
                RecordsController.IncrementRecord(Record.MobAsteroidWins);
                break;
            case MobType.Guardian:
                RecordsController.IncrementRecord(Record.MobGuardianWins);
                break;
            case MobType.Starfish:
                RecordsController.IncrementRecord(Record.MobStarfishWins);
                break;
            case MobType.Tumbleweed:
                RecordsController.IncrementRecord(Record.MobTumbleweedWins);
                break;
            case MobType.Ocelot:
                RecordsController.IncrementRecord(Record.MobOcelotWins);
                break;
            case MobType.CreepAstronaut:
                mobTypeAchievement = true;
                RecordsController.IncrementRecord(Record.MobCreepAstroWins);
                break;
            case MobType.CreepBunny:
                mobTypeAchievement = true;
                RecordsController.IncrementRecord(Record.MobCreepBunnyWins);
                break;
            case MobType.CreepChest:
                mobTypeAchievement = true;
                RecordsController.IncrementRecord(Record.MobCreepChestWins);
                break;
            case MobType.CreepWitch:
                mobTypeAchievement = true;
                RecordsController.IncrementRecord(Record.MobCreepWitchWins);
                break;
            case MobType.CreepTurkey:
                mobTypeAchievement = true;
                RecordsController.IncrementRecord(Record.MobCreepTurkeyWins);
                break;
            case MobType.TurkeyMob:
                RecordsController.IncrementRecord(Record.TurkeyMobWins);
                break;
            // Toy creeps and gingerbread mobs all count toward the winter creep record.
            case MobType.CreepToyTundra:
            case MobType.CreepToyCave:
            case MobType.CreepToyForest:
            case MobType.CreepToyVolcano:
                RecordsController.IncrementRecord(Record.MobCreepWinterWins);
                break;
            case MobType.GingerbreadMan:
            case MobType.GingerbreadAstronaut:
                RecordsController.IncrementRecord(Record.MobCreepWinterWins);
                break;
            // Any creep tier counts toward the plain creep record.
            case MobType.Creep:
            case MobType.IronCreep:
            case MobType.GoldCreep:
            case MobType.DiamondCreep:
                mobTypeAchievement = true;
                RecordsController.IncrementRecord(Record.MobCreepWins);
                break;
            default:
                break;
        }

        // tracking for achievements
        if (mobTypeAchievement)
        {
            // The creeper achievement progress is the sum of these five creep records.
            int creepRecord = RecordsController.GetIntRecord(Record.MobCreepAstroWins) +
                              RecordsController.GetIntRecord(Record.MobCreepBunnyWins) +
                              RecordsController.GetIntRecord(Record.MobCreepChestWins) +
                              RecordsController.GetIntRecord(Record.MobCreepWitchWins) +
                              RecordsController.GetIntRecord(Record.MobCreepWins);
            Achievements.UnlockSpecial(Achievements.SpecialAchievementEvent.Creeper, creepRecord);
        }

        // Every defeat counts toward the total, whatever its type, before listeners are told.
        RecordsController.IncrementRecord(Record.MobsDefeated);
        OnMobDefeated?.Invoke(mobDefeated);
    }

    public static void MobFailed(MobType mob)
    {
        OnMobFailed?.Invoke(mob);
    }



    public static void BlockDropAnimation(BlockIndex block, int quantity, Vector2 fromLocation)
    {
        Instance.blockDropAnimation(block, quantity, fromLocation);
    }

    private void blockDropAnimation(BlockIndex block, int quantity, Vector2 fromLocation)
    {
        // At most 10 icons at quality setting 0 and 25 otherwise.
        quantity = Math.Min(GameData.gfxQualitySetting == 0 ? 10 : 25, quantity);
        var source = block;
        for (int i = 0; i < quantity; i++)
        {
            Vector2 sizeDelta = UIMainCanvas.instance.scaler.referenceResolution;
            dropBlockSize = new Vector2(sizeDelta.x * 0.15f, sizeDelta.x * 0.15f);
            // Starts 10 pixels off the screen side nearer the source: past the right edge if the
            // source is right of the midpoint, otherwise left of the left edge.
            var newParticle = new LTRect(fromLocation.x > Screen.width / 2f ? Screen.width + 10 : -10, fromLocation.y, dropBlockSize.x, dropBlockSize.y);

            // Flips y from a bottom-origin to a top-origin screen coordinate, then centres the
            // rect on the point.
            newParticle.y = Screen.height - newParticle.rect.y;
            newParticle.x += newParticle.width * 0.5f;
            newParticle.y -= newParticle.height * 0.5f;

            // Each icon gets its own random point inside the unit circle as its destination.
            Vector2 destinationUnitCircle = UnityEngine.Random.insideUnitCircle;
            Vector2 destination = new Vector2(destinationUnitCircle.x, destinationUnitCircle.y);

            // Two-stage tween: the icon moves out to the destination, and on completion it tweens
            // into the inventory pop from 0.35 above that point.
            ResourceManager.inventoryPop.TweenFromToCanvas(BlockLevelManager.BlockDataDict[source].Icon, fromLocation, destination, new Vector2(newParticle.width, newParticle.height), 0.8f, 0, LeanTweenType.easeOutCubic,
                true, () =>
                {
                    ResourceManager.inventoryPop.TweenIntoPopCanvas(BlockLevelManager.BlockDataDict[source].Icon, new Rect(destination.x, destination.y + 0.35f, newParticle.width, newParticle.height), 1.2f, 0.7f, LeanTweenType.easeInBack);
                });
        }
    }

    /// <summary>
    /// Also used from Start to clear any mobs left from before the tables were built.
    /// </summary>
    public static void ClearAllMobs()
    {
        foreach (var mob in MobDataCollection)
        {
            mob.Value.ClearMob();
        }
    }

    /// <summary>
    /// True as soon as any mob reports itself active; MobRoll uses this to skip unforced rolls.
    /// </summary>
    public static bool IsMobActive()
    {
        foreach (var mob in MobDataCollection)
        {
            if (mob.Value.IsMobActive())
                return true;
        }
        return false;
    }
}
