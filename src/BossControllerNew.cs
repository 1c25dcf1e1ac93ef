using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The bosses: a boss becomes ready once enough blocks were broken since the last summon
/// (GameBalance.BossBlockRequirement) and the summon timer (GameBalance.BossTimerBase, counted down
/// on the frame loop) has run out. A ready summon uses that up; one boss fights at a time, and its
/// end (win or fail) comes back here, where a win gives the boss's rewards. The rotation comes from
/// the live boss season (the server's title data "bossSeasons", read at each login), else from the
/// balance.
/// </summary>
public class BossControllerNew : MonoBehaviour
{
    const string BossDataPath = "ScriptableObjects/Bosses/";
    public const string BossSeasonTitleDataKey = "bossSeasons";

    static List<BossType> bossRotation = new List<BossType>();
    static readonly Dictionary<BossType, BossData> bossDataCache = new Dictionary<BossType, BossData>();
    static bool wasReady;

    public static BossControllerNew Instance;

    /// <summary>Raised when a boss becomes ready to summon.</summary>
    public static event Action OnBossReady;

    /// <summary>Raised when a summoned boss starts its fight.</summary>
    public static event Action<BossScript> OnBossStart;

    /// <summary>Boss seasons the server sent (saved).</summary>
    public static BossDataStructVO bossOverrideData;

    /// <summary>Blocks broken toward the next summon (saved).</summary>
    public static int blocksForSummon;

    /// <summary>Seconds until a boss can be summoned again (saved).</summary>
    public static int bossSummonTimerRemaining;

    /// <summary>Ready summons made so far: the place in the rotation (saved).</summary>
    public static int BossSummonIndex;

    /// <summary>True while a boss fights.</summary>
    public static bool BossActive { get; private set; }

    BossScript currentBoss;
    float secondFraction;

    /// <summary>A new scene starts with no boss fighting.</summary>
    void Awake()
    {
        Instance = this;
        BossActive = false;
        wasReady = false;
    }

    void Start()
    {
        // The handler is static, so a second controller never counts a block twice.
        BlockLevelManager.Instance.OnBlockBreak -= OnBlockBroken;
        BlockLevelManager.Instance.OnBlockBreak += OnBlockBroken;
        PFAuthController.OnLoginEvent -= LoadBossSeason;
        PFAuthController.OnLoginEvent += LoadBossSeason;
        UpdateBossList();
        CheckReady();
    }

    void OnDestroy()
    {
        BlockLevelManager.Instance.OnBlockBreak -= OnBlockBroken;
        if (Instance == this)
            Instance = null;
    }

    /// <summary>Counts the summon timer down, one whole second at a time.</summary>
    void Update()
    {
        if (bossSummonTimerRemaining <= 0)
        {
            secondFraction = 0f;
            return;
        }
        secondFraction += Time.deltaTime;
        int seconds = (int)secondFraction;
        if (seconds <= 0)
            return;
        secondFraction -= seconds;
        bossSummonTimerRemaining = Math.Max(0, bossSummonTimerRemaining - seconds);
        CheckReady();
    }

    static void OnBlockBroken(BlockIndex block)
    {
        if (BossActive)
            return;
        blocksForSummon++;
        CheckReady();
    }

    /// <summary>True when no boss fights, enough blocks were broken and the summon timer ran out.</summary>
    public static bool BossIsReady()
    {
        return !BossActive
            && blocksForSummon >= GameBalance.gameBalance.BossBlockRequirement
            && bossSummonTimerRemaining <= 0;
    }

    /// <summary>Sets the seconds left on the summon timer (never below zero).</summary>
    public static void SetTimer(int seconds)
    {
        bossSummonTimerRemaining = Math.Max(0, seconds);
        CheckReady();
    }

    /// <summary>Raises OnBossReady when the boss has just become ready.</summary>
    static void CheckReady()
    {
        bool ready = BossIsReady();
        if (ready && !wasReady)
            OnBossReady?.Invoke();
        wasReady = ready;
    }

    /// <summary>Summons the boss on the scene's controller.</summary>
    public static void SummonBoss(BossType bossType, bool useReadySummon)
    {
        Instance.summonBoss(bossType, useReadySummon);
    }

    /// <summary>
    /// Summons a boss. With useReadySummon the boss must be ready and the summon uses that up
    /// (blocks back to zero, the summon timer restarted, the rotation moved on), and while a boss
    /// season is live it brings the season's next boss in place of bossType; without it (a
    /// bought or special summon) the ready state is left alone. Nothing happens while a boss
    /// fights or when the boss has no data.
    /// </summary>
    public void summonBoss(BossType bossType, bool useReadySummon)
    {
        if (BossActive)
        {
            Debug.Log("A boss is already fighting; " + bossType + " is not summoned.");
            return;
        }
        if (useReadySummon && !BossIsReady())
        {
            Debug.Log("No boss is ready to summon.");
            return;
        }
        if (useReadySummon && UpdateBossList())
            bossType = bossRotation[BossSummonIndex % bossRotation.Count];
        BossData data = GetBossData(bossType);
        if (data == null)
        {
            Debug.LogWarning("No boss data for " + bossType + ".");
            return;
        }

        if (useReadySummon)
        {
            blocksForSummon = 0;
            bossSummonTimerRemaining = GameBalance.gameBalance.BossTimerBase;
            BossSummonIndex++;
        }

        GameObject prefab = data.BossPrefab != null ? data.BossPrefab.Load() as GameObject : null;
        GameObject bossObject = prefab != null ? Instantiate(prefab) : new GameObject(bossType.ToString());
        BossScript boss = bossObject.GetComponentInChildren<BossScript>();
        if (boss == null)
            boss = bossObject.AddComponent<BossScript>();
        boss.StartBoss(data);

        currentBoss = boss;
        BossActive = true;
        wasReady = false;
        OnBossStart?.Invoke(boss);
    }

    /// <summary>The boss fighting now, or null.</summary>
    public BossScript GetCurrentBoss()
    {
        return currentBoss;
    }

    /// <summary>
    /// Called by the boss when its fight ends: a win gives its rewards (the boss's record, one of
    /// each reward block, its trophy, its chest opened through the pending chest queue); a failure
    /// gives nothing.
    /// </summary>
    public static void EndBoss(BossScript boss, bool success)
    {
        if (Instance != null && Instance.currentBoss == boss)
            Instance.currentBoss = null;
        BossActive = false;

        if (success && boss.BossDataObj != null)
        {
            BossData data = boss.BossDataObj;
            RecordsController.IncrementRecord(data.BossRecord);
            if (data.RewardBlockTypes != null)
            {
                foreach (BlockIndex block in data.RewardBlockTypes)
                    GameData.AddBlockToInventory(block, 1, false);
            }
            if (data.HasTrophy)
                TrophyController.Instance.AwardTrophy(data.Trophy);
            // The boss's chest is a granted one: it waits in the pending queue and opens in turn.
            GameData.chestPendingOpenQueue.Enqueue(data.ChestToAward);
            GameData.ProcessChestPendingQueue();
        }
        CheckReady();
    }

    /// <summary>The boss's data asset (src/Resources/ScriptableObjects/Bosses/&lt;type&gt;.json), or null when it has none.</summary>
    public static BossData GetBossData(BossType bossType)
    {
        BossData data;
        if (bossDataCache.TryGetValue(bossType, out data) && data != null)
            return data;
        data = Resources.Load<BossData>(BossDataPath + bossType);
        // A missing asset comes back blank, naming the first boss type instead of this one.
        if (data == null || data.BossType != bossType)
            return null;
        bossDataCache[bossType] = data;
        return data;
    }

    /// <summary>
    /// Takes the boss rotation from the live boss season, else from the current balance; the
    /// seasonal boss fields (its first boss and end) follow the live season. True while one is live.
    /// </summary>
    public static bool UpdateBossList()
    {
        BossSeasonDataVO season = LiveSeason();
        GameData.lastSeasonalBossActive = season != null;
        if (season == null)
        {
            bossRotation = new List<BossType>(GameBalance.gameBalance.BossRotationDefault);
            return false;
        }
        bossRotation = season.BossRotation.Select(boss => (BossType)Enum.Parse(typeof(BossType), boss, true)).ToList();
        GameData.lastSeasonalBossName = bossRotation[0].ToString();
        GameData.lastBossSeasonEndTime = season.endDate;
        return true;
    }

    /// <summary>The boss season that covers now (server time once known, as BossDataStructVO.IsValid), or null.</summary>
    static BossSeasonDataVO LiveSeason()
    {
        if (bossOverrideData == null || !bossOverrideData.IsValid())
            return null;
        long now = Fentetix.Common.ToUnixTime(PFServerTime.TimeInitalized ? PFServerTime.CurrentEstimatedServerDateTime : DateTime.UtcNow);
        return bossOverrideData.BossSeason.Find(season => now >= season.startDate && now < season.endDate);
    }

    /// <summary>Reads the server's boss seasons (title data); a failed call keeps the seasons it had.</summary>
    public static void LoadBossSeason()
    {
        PFTitleData.GetTitleData(new List<string>() { BossSeasonTitleDataKey }, delegate(GetTitleDataResult result)
        {
            string json;
            if (result != null && result.Data != null && result.Data.TryGetValue(BossSeasonTitleDataKey, out json))
            {
                if (bossOverrideData == null)
                    bossOverrideData = new BossDataStructVO();
                bossOverrideData.DeserializeFromJSON(json);
            }
            UpdateBossList();
        });
    }
}
