using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's abilities: every ability by type (AbilityCollection), the ones equipped in the
/// HUD's slots (AbilitiesEquipped, null for an empty slot), how many slots are open (three, plus
/// the special slots unlocked) and the last abilities used. The abilities are made when the
/// class is first used, so a new game has them all, locked and ready.
/// </summary>
public static class AbilityController
{
    /// <summary>Where a special slot (an ability or an artifact slot beyond the default ones) comes from.</summary>
    public enum OriginSlot
    {
        EnderPearls,
        RunicSubscription
    }

    public const int DEFAULT_ABILITY_SLOTS = 3;

    public const int MAX_ABILITY_SLOTS = 5;

    /// <summary>Potion cooldown in seconds.</summary>
    const int PPS_POTION_COOLDOWN = 300;

    /// <summary>Raised when the number of open slots changes.</summary>
    public static event Action OnAbilitySlotChange;

    /// <summary>Raised with the old and the new ability of a slot whose ability changed.</summary>
    public static event Action<Ability, Ability> OnAbilityChange;

    /// <summary>Raised after the abilities' saved progress has been taken back.</summary>
    public static event Action OnAbilityControllerDeserialize;

    public static Dictionary<AbilityType, Ability> AbilityCollection = CreateAbilities();

    public static Ability[] AbilitiesEquipped = new Ability[MAX_ABILITY_SLOTS];

    public static Ability LastAbilityUsed;

    static readonly List<AbilityType> lastAbilitiesUsed = new List<AbilityType>();

    static readonly Dictionary<OriginSlot, bool> AdditionalSlotsUnlocked = new Dictionary<OriginSlot, bool>();

    /// <summary>The default slots plus the unlocked special ones, at most MAX_ABILITY_SLOTS.</summary>
    public static int CurrentAbilitySlotsUnlocked
    {
        get { return Math.Min(MAX_ABILITY_SLOTS, DEFAULT_ABILITY_SLOTS + AdditionalSlotsUnlocked.Count(pair => pair.Value)); }
    }

    static Dictionary<AbilityType, Ability> CreateAbilities()
    {
        var abilities = new Dictionary<AbilityType, Ability>();
        Ability potion = new PPSBoostAbility(PPS_POTION_COOLDOWN, AbilityType.PPSBoostPotion);
        abilities.Add(potion.CurrentAbility, potion);
        // The beast's main ability is had only from five of its secondary abilities at once
        // (TheBeastSecondaryAbility); its use is the beast's own tap, so it has no cooldown.
        Ability beast = new Ability(0, AbilityType.TheBeastMainAbility);
        beast.HideInUIUntilOwned = true;
        abilities.Add(beast.CurrentAbility, beast);
        // The anvil (lightning strike), bucket and gas compressor abilities: the save keeps their
        // stack level, bucket state and tank. They have no level tables, so they have no cooldown and
        // stay hidden until owned.
        Ability lightning = new Ability(0, AbilityType.LightningStrike);
        Ability bucket = new BucketAbility(0, AbilityType.Bucket);
        Ability gas = new GasCompressor(0, AbilityType.GasCompressor);
        // The legendary mob discovery ability.
        Ability mobDiscovery = new MobDiscoveryAbility(0, AbilityType.MobDiscovery);
        // The enchant spell: the broken blocks' pieces read whether it is in use (BlockBreakEffect).
        Ability enchant = new EnchantSpell(0, AbilityType.EnchantSpell);
        foreach (Ability ability in new[] { lightning, bucket, gas, mobDiscovery, enchant })
        {
            ability.HideInUIUntilOwned = true;
            abilities.Add(ability.CurrentAbility, ability);
        }
        return abilities;
    }

    /// <summary>A new game: every ability made again (locked, ready), no slot filled, no special slot.</summary>
    public static void ResetAll()
    {
        foreach (Ability ability in AbilityCollection.Values)
            ability.StopTimers();

        AbilityCollection = CreateAbilities();
        for (int i = 0; i < AbilitiesEquipped.Length; i++)
            AbilitiesEquipped[i] = null;

        LastAbilityUsed = null;
        lastAbilitiesUsed.Clear();
        AdditionalSlotsUnlocked.Clear();
        if (OnAbilitySlotChange != null)
            OnAbilitySlotChange();
    }

    /// <summary>
    /// Uses the ability in the slot (an open slot holding one); a use that goes through becomes
    /// the last ability used.
    /// </summary>
    public static void ActivateAbility(int slotIndex, bool force)
    {
        if (slotIndex < 0 || slotIndex >= AbilitiesEquipped.Length || slotIndex >= CurrentAbilitySlotsUnlocked)
            return;

        Ability ability = AbilitiesEquipped[slotIndex];
        if (ability == null)
            return;

        if (ability.ActivateAbility(force))
        {
            LastAbilityUsed = ability;
            // Most recent first, each ability once.
            lastAbilitiesUsed.Remove(ability.CurrentAbility);
            lastAbilitiesUsed.Insert(0, ability.CurrentAbility);
            if (lastAbilitiesUsed.Count > MAX_ABILITY_SLOTS)
                lastAbilitiesUsed.RemoveAt(lastAbilitiesUsed.Count - 1);
        }
    }

    /// <summary>Every ability in use goes on cooldown now.</summary>
    public static void EndAbilityDurations()
    {
        foreach (Ability ability in AbilityCollection.Values)
            ability.EndAbilityDuration();
    }

    /// <summary>Every ability on cooldown is ready now.</summary>
    public static void RefreshAllCooldowns()
    {
        foreach (Ability ability in AbilityCollection.Values)
            ability.RefreshCooldown();
    }

    public static void AddAbilitySlot(OriginSlot originSlot)
    {
        if (AdditionalSlotsUnlocked.ContainsKey(originSlot) && AdditionalSlotsUnlocked[originSlot])
            return;

        AdditionalSlotsUnlocked[originSlot] = true;
        if (OnAbilitySlotChange != null)
            OnAbilitySlotChange();
    }

    public static void RemoveAbilitySlot(OriginSlot originSlot)
    {
        if (!AdditionalSlotsUnlocked.Remove(originSlot))
            return;

        if (OnAbilitySlotChange != null)
            OnAbilitySlotChange();
    }

    /// <summary>The abilities used, most recent first, for the save.</summary>
    public static List<AbilityType> lastAbilitiesSerialize()
    {
        return new List<AbilityType>(lastAbilitiesUsed);
    }

    /// <summary>Takes back the saved abilities used, most recent first.</summary>
    public static void lastAbilitiesDeserialize(List<AbilityType> saved)
    {
        lastAbilitiesUsed.Clear();
        if (saved != null)
            lastAbilitiesUsed.AddRange(saved);
    }

    /// <summary>Every ability's progress, in ability order, for the save.</summary>
    public static List<AbilityContainerStruct> SerializeAbilityContainers()
    {
        return AbilityCollection.OrderBy(pair => pair.Key).Select(pair => pair.Value.ToContainer()).ToList();
    }

    /// <summary>The special ability slots, for the save.</summary>
    public static List<AbilitySlotStruct> SerializeAbilitySlots()
    {
        List<AbilitySlotStruct> list = new List<AbilitySlotStruct>();
        foreach (KeyValuePair<OriginSlot, bool> pair in AdditionalSlotsUnlocked)
        {
            AbilitySlotStruct slot = new AbilitySlotStruct();
            slot.originSlot = pair.Key;
            slot.IsUnlocked = pair.Value;
            list.Add(slot);
        }

        return list;
    }

    /// <summary>
    /// Takes back the saved progress and special slots; containers of abilities this build does
    /// not have are skipped.
    /// </summary>
    public static void DeserializeAbilities(List<AbilityContainerStruct> containers, List<AbilitySlotStruct> slots)
    {
        if (containers != null)
        {
            foreach (AbilityContainerStruct container in containers)
            {
                Ability ability;
                if (AbilityCollection.TryGetValue(container.abilityType, out ability))
                    ability.RestoreFromContainer(container);
            }
        }

        AdditionalSlotsUnlocked.Clear();
        if (slots != null)
        {
            foreach (AbilitySlotStruct slot in slots)
            {
                if (slot.IsUnlocked)
                    AdditionalSlotsUnlocked[slot.originSlot] = true;
            }
        }

        if (OnAbilitySlotChange != null)
            OnAbilitySlotChange();

        if (OnAbilityControllerDeserialize != null)
            OnAbilityControllerDeserialize();
    }

    /// <summary>True when some ability has the copies for its next level.</summary>
    public static bool HasAbilityUpgrade()
    {
        return AbilityCollection.Values.Any(ability => ability.CanUpgrade());
    }

    /// <summary>
    /// Equips newAbility in the open slot of replacedAbility (None: the first empty open slot).
    /// When newAbility was already in a slot, the replaced ability takes that slot (a swap);
    /// otherwise the replaced ability leaves the slots. A locked ability cannot be equipped, and
    /// unless forced neither ability may be in use or cooling down. Raises OnAbilityChange for
    /// each slot changed; false when nothing changed.
    /// </summary>
    public static bool EquipAbility(AbilityType newAbilityType, AbilityType replacedAbilityType, bool force)
    {
        Ability newAbility;
        if (!AbilityCollection.TryGetValue(newAbilityType, out newAbility) || !newAbility.IsUnlocked())
            return false;

        Ability replacedAbility = null;
        if (replacedAbilityType != AbilityType.None && !AbilityCollection.TryGetValue(replacedAbilityType, out replacedAbility))
            return false;

        if (replacedAbility == newAbility)
            return false;

        if (!force && (newAbility.CurrentAbilityState != Ability.AbilityState.Ready
            || (replacedAbility != null && replacedAbility.CurrentAbilityState != Ability.AbilityState.Ready)))
            return false;

        int openSlots = Math.Min(CurrentAbilitySlotsUnlocked, AbilitiesEquipped.Length);
        int targetSlot = Array.IndexOf(AbilitiesEquipped, replacedAbility, 0, openSlots);
        if (targetSlot < 0)
            return false;

        int originSlot = Array.IndexOf(AbilitiesEquipped, newAbility);
        AbilitiesEquipped[targetSlot] = newAbility;
        if (originSlot >= 0)
            AbilitiesEquipped[originSlot] = replacedAbility;

        if (OnAbilityChange != null)
        {
            OnAbilityChange(replacedAbility, newAbility);
            if (originSlot >= 0)
                OnAbilityChange(newAbility, replacedAbility);
        }

        return true;
    }

    // Mythical machines
    /// <summary>True when an equipped ability in an unlocked slot is cooling down.</summary>
    public static bool AnyAbilityOnCooldown()
    {
        return SlotsOnCooldown().Count > 0;
    }

    /// <summary>The slot of an equipped ability that is cooling down, drawn at random; -1 when none is.</summary>
    public static int GetRandomAbilityOnCooldown()
    {
        List<int> slots = SlotsOnCooldown();
        return slots.Count == 0 ? -1 : slots[ResourceManager.rand.Next(0, slots.Count)];
    }

    static List<int> SlotsOnCooldown()
    {
        List<int> slots = new List<int>();
        for (int i = 0; i < CurrentAbilitySlotsUnlocked && i < AbilitiesEquipped.Length; i++)
        {
            if (AbilitiesEquipped[i] != null && AbilitiesEquipped[i].CurrentAbilityState == Ability.AbilityState.OnCoolDown)
                slots.Add(i);
        }
        return slots;
    }

    // save
    /// <summary>
    /// The saved abilities' progress, special slots, bucket state and artifact slots as one string,
    /// for the save hash.
    /// </summary>
    public static string GenerateSerializedString(List<AbilityContainerStruct> containers, List<AbilitySlotStruct> abilitySlots, BucketAbility.BucketState bucketState, List<AbilitySlotStruct> artifactSlots)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (containers != null)
        {
            foreach (AbilityContainerStruct container in containers)
                builder.Append(container.abilityType).Append(container.level).Append(container.quantity).Append(container.isNew)
                    .Append(container.stackableUsageLevel).Append(container.fillPercentLevel);
        }
        if (abilitySlots != null)
        {
            foreach (AbilitySlotStruct slot in abilitySlots)
                builder.Append(slot.originSlot).Append(slot.IsUnlocked);
        }
        builder.Append(bucketState);
        if (artifactSlots != null)
        {
            foreach (AbilitySlotStruct slot in artifactSlots)
                builder.Append(slot.originSlot).Append(slot.IsUnlocked);
        }
        return builder.ToString();
    }
}
