using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The chest slots: a found chest goes into a free slot and waits on its timer (a free chest opens
/// at once), then opening it rolls its drops from its size's ChestDropData (blocks of the biome,
/// runic, a pickaxe, ability copies, an artifact). Found chests follow a shuffled bag drawn from GameBalance's
/// chest weights; the save keeps the slots, the free chest timer, the bag's seed and position.
/// </summary>
public class ChestController : M8.SingletonBehaviour<ChestController>
{
    public const int ChestSlotCount = 4;

    /// <summary>One chest slot.</summary>
    public class Chest
    {
        public ChestSize chestSize;
        public ChestState chestState = ChestState.closed;
        /// <summary>Seconds until a locked chest unlocks.</summary>
        public double timeRemaining;
    }

    /// <summary>
    /// A chest being opened: its drops, and Callback, run once the opening has played (the frame
    /// after the drops are given).
    /// </summary>
    public class ChestOpenAnimation
    {
        public ChestSize chestSize;
        public Dictionary<BlockIndex, int> blocks = new Dictionary<BlockIndex, int>();
        public int runic;
        public bool hasPickaxe;
        public Pickaxe pickaxe;
        public bool hasAbility;
        public AbilityType ability;
        public int abilityQuantity;
        public ArtifactData artifact;
        public Action Callback;
    }

    /// <summary>Raised when a slot changes: a chest found, unlocked or opened.</summary>
    public static event Action OnChestsChanged;
    /// <summary>Raised when a chest was opened, with what it gave.</summary>
    public static event Action<ChestOpenAnimation> OnChestOpened;

    public ChestDisplayData[] chestDisplayData = new ChestDisplayData[0];

    public List<Chest> chests = NewSlots();
    /// <summary>Seconds until the next free chest can be opened.</summary>
    public float freeChestTimer;
    /// <summary>The seed of the found-chest bag and the position in it.</summary>
    public int chestShuffleSeed;
    public int chestDiscoverIndex;

    /// <summary>True while a chest's opening plays; queued chests wait for it.</summary>
    public bool IsOpening { get; private set; }

    List<ChestSize> discoverBag;
    int discoverBagSeed;

    static List<Chest> NewSlots()
    {
        var slots = new List<Chest>();
        for (int i = 0; i < ChestSlotCount; i++)
            slots.Add(new Chest());
        return slots;
    }

    protected override void OnInstanceInit()
    {
        if (chestShuffleSeed == 0)
            chestShuffleSeed = ResourceManager.rand.Next(1, int.MaxValue);
    }

    void Update()
    {
        bool changed = false;
        foreach (Chest chest in chests)
        {
            if (chest.chestState != ChestState.locked)
                continue;
            chest.timeRemaining -= Time.deltaTime;
            if (chest.timeRemaining <= 0d)
            {
                chest.timeRemaining = 0d;
                chest.chestState = ChestState.unlocked;
                changed = true;
            }
        }
        if (freeChestTimer > 0f)
            freeChestTimer = Mathf.Max(0f, freeChestTimer - Time.deltaTime);
        if (changed)
            RaiseChestsChanged();
    }

    /// <summary>True for the free chest and each event's free chest.</summary>
    public static bool IsFreeChest(ChestSize size)
    {
        return size == ChestSize.free || size.ToString().EndsWith("_free");
    }

    /// <summary>True for the chests bought with runic or real money.</summary>
    public static bool IsPremiumChest(ChestSize size)
    {
        return size.ToString().EndsWith("premium");
    }

    /// <summary>
    /// The next chest of the found-chest bag: GameBalance's chest weights give each size that many
    /// places, shuffled by chestShuffleSeed; at the end of the bag a new seed starts a new bag.
    /// </summary>
    public ChestSize DiscoverNextChest()
    {
        List<ChestSize> bag = GetDiscoverBag();
        if (bag.Count == 0)
            return ChestSize.iron;
        if (chestDiscoverIndex >= bag.Count)
        {
            chestShuffleSeed = ResourceManager.rand.Next(1, int.MaxValue);
            chestDiscoverIndex = 0;
            bag = GetDiscoverBag();
        }
        ChestSize size = bag[chestDiscoverIndex];
        chestDiscoverIndex++;
        return size;
    }

    List<ChestSize> GetDiscoverBag()
    {
        if (discoverBag != null && discoverBagSeed == chestShuffleSeed)
            return discoverBag;
        GameBalance balance = GameBalance.gameBalance;
        var bag = new List<ChestSize>();
        bag.AddRange(Enumerable.Repeat(ChestSize.iron, Math.Max(0, balance.ironChestWeight)));
        bag.AddRange(Enumerable.Repeat(ChestSize.silver, Math.Max(0, balance.silverChestWeight)));
        bag.AddRange(Enumerable.Repeat(ChestSize.gold, Math.Max(0, balance.goldChestWeight)));
        bag.AddRange(Enumerable.Repeat(ChestSize.diamond, Math.Max(0, balance.diamondChestWeight)));
        bag.AddRange(Enumerable.Repeat(ChestSize.supermagical, Math.Max(0, balance.supmagChestWeight)));
        var shuffle = new System.Random(chestShuffleSeed);
        for (int i = bag.Count - 1; i > 0; i--)
        {
            int j = shuffle.Next(i + 1);
            ChestSize swap = bag[i];
            bag[i] = bag[j];
            bag[j] = swap;
        }
        discoverBag = bag;
        discoverBagSeed = chestShuffleSeed;
        return bag;
    }

    /// <summary>
    /// Puts the chest into the first free slot, locked for its size's unlock time (a free chest,
    /// or one without an unlock time, is unlocked at once); false when every slot holds a chest.
    /// </summary>
    public bool TryAddChest(ChestSize size)
    {
        Chest slot = chests.FirstOrDefault(c => c.chestState == ChestState.closed);
        if (slot == null)
            return false;
        int seconds = IsFreeChest(size) ? 0 : GetDropData(size).UNLOCK_SECONDS;
        slot.chestSize = size;
        slot.timeRemaining = seconds;
        slot.chestState = seconds > 0 ? ChestState.locked : ChestState.unlocked;
        RaiseChestsChanged();
        return true;
    }

    /// <summary>Opens the unlocked chest of that slot and frees the slot; null when it is not unlocked.</summary>
    public ChestOpenAnimation OpenChestInSlot(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= chests.Count || chests[slotIndex].chestState != ChestState.unlocked)
            return null;
        Chest chest = chests[slotIndex];
        chest.chestState = ChestState.closed;
        chest.timeRemaining = 0d;
        RaiseChestsChanged();
        return StartChestOpen(chest.chestSize, true, false);
    }

    /// <summary>
    /// Opens the free chest once its timer has run out and starts the timer again (the free
    /// chest's unlock time); null while the timer runs.
    /// </summary>
    public ChestOpenAnimation OpenFreeChest()
    {
        if (freeChestTimer > 0f)
            return null;
        freeChestTimer = GetDropData(ChestSize.free).UNLOCK_SECONDS;
        return StartChestOpen(ChestSize.free, false, false);
    }

    /// <summary>
    /// Opens a chest of that size: rolls and gives its drops, counts it, raises OnChestOpened, and
    /// the frame after runs the returned opening's Callback and the next queued chest.
    /// fromSlot tells a slot's chest from a granted one; awardImmediately skips the opening, so
    /// nothing is returned and the queue is not touched.
    /// </summary>
    public ChestOpenAnimation StartChestOpen(ChestSize size, bool fromSlot, bool awardImmediately)
    {
        ChestOpenAnimation opening = RollDrops(size);
        AwardDrops(opening);
        GameData.chestsOpened[(int)size]++;
        RecordsController.IncrementRecord(Record.ChestsOpened);
        if (OnChestOpened != null)
            OnChestOpened(opening);
        if (awardImmediately)
            return null;
        IsOpening = true;
        StartCoroutine(FinishOpening(opening));
        return opening;
    }

    IEnumerator FinishOpening(ChestOpenAnimation opening)
    {
        yield return null;
        IsOpening = false;
        if (opening.Callback != null)
            opening.Callback();
        GameData.ProcessChestPendingQueue();
    }

    /// <summary>The display data set for that size; a blank placeholder sprite when none is set.</summary>
    public ChestDisplayData GetDisplayDataForSize(ChestSize size)
    {
        foreach (ChestDisplayData data in chestDisplayData)
            if (data.size == size)
                return data;
        return new ChestDisplayData { size = size, sprite = Resources.Load<Sprite>("Textures/Chests/" + size), flavorColor = Color.white };
    }

    public int[] GetSerializedTimerData()
    {
        return chests.Select(c => (int)Math.Ceiling(c.timeRemaining)).ToArray();
    }

    public int[] GetSerializedFreeTimerData()
    {
        return new[] { Mathf.CeilToInt(freeChestTimer) };
    }

    /// <summary>Each slot's chest size, or -1 for a slot without a chest.</summary>
    public int[] GetSerializedChestSize()
    {
        return chests.Select(c => c.chestState == ChestState.closed ? -1 : (int)c.chestSize).ToArray();
    }

    static ChestDropData GetDropData(ChestSize size)
    {
        return GameBalance.gameBalance.ChestDef.ChestDropsBySize[size];
    }

    static int Roll(int min, int max)
    {
        return max > min ? ResourceManager.rand.Next(min, max + 1) : min;
    }

    static ChestOpenAnimation RollDrops(ChestSize size)
    {
        ChestDropData data = GetDropData(size);
        var opening = new ChestOpenAnimation { chestSize = size };

        // Block drops: each one a common or a rare block of the biome being mined.
        Biomes biome = BiomeController.CurrentBiome != null ? BiomeController.CurrentBiome.biomeLocation : Biomes.Plain;
        List<Block> common = new List<Block>();
        List<Block> rare = new List<Block>();
        Dictionary<BlockIndex, Block> biomeBlocks;
        if (GameBalance.gameBalance.BiomeDef.TryGetValue(biome, out biomeBlocks))
            foreach (Block block in biomeBlocks.Values)
                (BlockLevelManager.BlockDataDict[block.BlockType].isRareBlock ? rare : common).Add(block);
        float quantityBonus = IsFreeChest(size) ? 1f + StatController.CalculatedStats[Stat.ChestBlockQuantities] / 100f : 1f;
        int drops = Roll(data.BLOCK_DROP_MIN, data.BLOCK_DROP_MAX);
        for (int i = 0; i < drops && common.Count + rare.Count > 0; i++)
        {
            bool isRare = rare.Count > 0 && (common.Count == 0 || ResourceManager.RollForChance(data.RARE_CHANCE));
            Block block = PickWeighted(isRare ? rare : common);
            int quantity = Mathf.FloorToInt((isRare ? Roll(data.BLOCK_RARE_MIN, data.BLOCK_RARE_MAX) : Roll(data.BLOCK_COMMON_MIN, data.BLOCK_COMMON_MAX)) * quantityBonus);
            if (quantity <= 0)
                continue;
            int had;
            opening.blocks.TryGetValue(block.BlockType, out had);
            opening.blocks[block.BlockType] = had + quantity;
        }

        if (data.RUNIC_CHANCE > 0 && ResourceManager.RollForChance(data.RUNIC_CHANCE))
            opening.runic = Roll(data.RUNIC_MIN, data.RUNIC_MAX);

        // A pickaxe: by chance, or surely once the chest memory says one is due.
        ChestMemoryIndex memory = IsPremiumChest(size) ? ChestMemoryIndex.PickaxeIAP : ChestMemoryIndex.PickaxeOrganic;
        List<Pickaxe> lockedPickaxes = GetDroppablePickaxes().Where(p => !PickaxeController.IsUnlocked(p)).ToList();
        bool pickaxeDue = ChestMemory.instance.CountChest(memory);
        if (lockedPickaxes.Count > 0 && (pickaxeDue || (data.PICKAXE_CHANCE > 0 && ResourceManager.RollForChance(data.PICKAXE_CHANCE))))
        {
            opening.hasPickaxe = true;
            opening.pickaxe = lockedPickaxes[ResourceManager.rand.Next(lockedPickaxes.Count)];
            ChestMemory.instance.ResetCount(memory);
        }

        if (data.ABILITY_CHANCE > 0 && ResourceManager.RollForChance(data.ABILITY_CHANCE))
        {
            List<AbilityType> abilities = AbilityController.AbilityCollection.Keys.Where(a => a != AbilityType.TheBeastMainAbility).ToList();
            int quantity = Roll(data.ABILITY_QUANTITY_MIN, data.ABILITY_QUANTITY_MAX);
            if (abilities.Count > 0 && quantity > 0)
            {
                opening.hasAbility = true;
                opening.ability = abilities[ResourceManager.rand.Next(abilities.Count)];
                opening.abilityQuantity = quantity;
            }
        }

        if (data.ARTIFACT_CHANCE > 0 && ResourceManager.RollForChance(data.ARTIFACT_CHANCE))
            opening.artifact = ArtifactController.instance.GenerateNewArtifact(1);
        return opening;
    }

    static Block PickWeighted(List<Block> blocks)
    {
        long total = blocks.Sum(b => (long)Math.Max(0, b.BlockBaseWeight));
        if (total <= 0)
            return blocks[ResourceManager.rand.Next(blocks.Count)];
        double pick = ResourceManager.rand.NextDouble() * total;
        foreach (Block block in blocks)
        {
            pick -= Math.Max(0, block.BlockBaseWeight);
            if (pick < 0)
                return block;
        }
        return blocks[blocks.Count - 1];
    }

    /// <summary>The pickaxes that chests can drop: those with a drop tier in GameBalance.</summary>
    public static IEnumerable<Pickaxe> GetDroppablePickaxes()
    {
        return GameBalance.gameBalance.PickaxeDef.Values.Where(b => b.dropTier > 0).Select(b => b.pickaxe);
    }

    static void AwardDrops(ChestOpenAnimation opening)
    {
        foreach (KeyValuePair<BlockIndex, int> drop in opening.blocks)
            GameData.AddBlockToInventory(drop.Key, drop.Value, false);
        if (opening.runic > 0)
            RunicDust.Award(opening.runic, RunicDust.RunicRewardOrigins.Chest);
        if (opening.hasPickaxe)
            PickaxeController.UnlockPickaxe(opening.pickaxe, true);
        if (opening.hasAbility)
            AbilityController.AbilityCollection[opening.ability].Quantity += opening.abilityQuantity;
        if (opening.artifact != null)
            ArtifactController.instance.AddNewArtifact(opening.artifact);
    }

    static void RaiseChestsChanged()
    {
        if (OnChestsChanged != null)
            OnChestsChanged();
    }

    // save
    /// <summary>
    /// Puts the saved slots back (GetSerializedTimerData and GetSerializedChestSize: a size of -1
    /// is an empty slot, a chest with time left is locked, one without is unlocked), the free
    /// chest timer and the bag's seed and position.
    /// </summary>
    public void RestoreSerializedData(int[] timers, int[] sizes, int[] freeTimers, int shuffleSeed, int discoverIndex)
    {
        chests = NewSlots();
        for (int i = 0; i < ChestSlotCount && sizes != null && i < sizes.Length; i++)
        {
            if (sizes[i] < 0)
                continue;
            chests[i].chestSize = (ChestSize)sizes[i];
            chests[i].timeRemaining = timers != null && i < timers.Length ? Math.Max(0, timers[i]) : 0;
            chests[i].chestState = chests[i].timeRemaining > 0d ? ChestState.locked : ChestState.unlocked;
        }
        freeChestTimer = freeTimers != null && freeTimers.Length > 0 ? Math.Max(0, freeTimers[0]) : 0f;
        if (shuffleSeed != 0)
            chestShuffleSeed = shuffleSeed;
        chestDiscoverIndex = discoverIndex;
        discoverBag = null;
        RaiseChestsChanged();
    }
}
