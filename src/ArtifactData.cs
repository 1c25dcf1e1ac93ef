using System;
using System.Collections.Generic;

/// <summary>
/// One artifact: its base power level, whether it is equipped (currState), its new and locked
/// flags, and the boosts it gives (levels added to abilities and to skills). The boosts are rolled
/// from the artifact's seed with the roll table of its creation version, so the same seed, power
/// and version always give the same boosts; the save keeps only those three.
/// </summary>
public class ArtifactData
{
    public const int STATE_UNEQUIPPED = 0;

    public const int STATE_EQUIPPED = 1;

    /// <summary>The roll version of the artifacts made now (and of saved ones that lack it).</summary>
    public const int CURRENT_ROLL_VERSION = 7;

    /// <summary>An artifact boosts at most this many different skills and abilities.</summary>
    public const int MAX_BOOSTS_PER_ARTIFACT = 3;

    // The roll table: the skills and abilities an artifact can boost, in roll order. An artifact
    // rolls with the table of its creation version, so a later version that boosts more things
    // gets its own table and leaves saved artifacts as they were. Versions before 7 roll with
    // this one. Abilities are those that can scale with artifacts; skills are those with levels
    // (TapAndHoldEnable only switches hold-to-mine on, so a boost would add nothing).
    static readonly SkillType[] RollSkillsV7 = { SkillType.BlockAdder, SkillType.ArtifactTrashDuping };

    static readonly AbilityType[] RollAbilitiesV7 = { AbilityType.PPSBoostPotion };

    struct RollCandidate
    {
        public bool isSkill;
        public SkillType skill;
        public AbilityType ability;
        public int weight;
    }

    /// <summary>0 unequipped, 1 equipped.</summary>
    public int currState;

    public bool isNew;

    public bool isLocked;

    /// <summary>The artifact's place in the list before a sort (set by ArtifactController.SortArtifacts).</summary>
    public int originalListIndex;

    /// <summary>Levels added to abilities while equipped.</summary>
    public Dictionary<AbilityType, int> abilityBoost = new Dictionary<AbilityType, int>();

    /// <summary>Levels added to skills while equipped.</summary>
    public Dictionary<SkillType, int> skillBoostDict = new Dictionary<SkillType, int>();

    public ArtifactData()
    {
        basePowerLevel = 1;
        creationVersion = CURRENT_ROLL_VERSION;
    }

    /// <summary>The power level; the rolled boosts add up to it.</summary>
    public int basePowerLevel { get; private set; }

    public int randomSeedValue { get; private set; }

    public int creationVersion { get; private set; }

    /// <summary>The dust that trashing the artifact gives, by its power level.</summary>
    public int TrashDustGain
    {
        get { return ArtifactController.instance.GetTrashDustGain(basePowerLevel); }
    }

    /// <summary>Sets the power level (at least 1); the boosts change on the next roll.</summary>
    public void SetBasePowerLevel(int powerLevel)
    {
        basePowerLevel = Math.Max(1, powerLevel);
    }

    /// <summary>Sets the roll version; the boosts change on the next roll.</summary>
    public void SetCreationVersion(int version)
    {
        creationVersion = version;
    }

    /// <summary>
    /// Rolls the boosts from the seed: one to three different skills or abilities (never more than
    /// the power level), picked by their artifact weight, get one level each, and each remaining
    /// power point adds a level to one of them, so the boosts add up to the base power level.
    /// </summary>
    public void RollArtifactStats(int seed)
    {
        randomSeedValue = seed;
        abilityBoost.Clear();
        skillBoostDict.Clear();

        System.Random random = new System.Random(seed);
        List<RollCandidate> candidates = GetRollCandidates(creationVersion);
        int maxBoosts = Math.Min(Math.Min(MAX_BOOSTS_PER_ARTIFACT, basePowerLevel), candidates.Count);
        if (maxBoosts <= 0)
            return;

        int boostCount = 1 + random.Next(maxBoosts);
        List<RollCandidate> picked = new List<RollCandidate>();
        for (int i = 0; i < boostCount; i++)
        {
            int totalWeight = 0;
            foreach (RollCandidate candidate in candidates)
                totalWeight += candidate.weight;

            if (totalWeight <= 0)
                break;

            // Weights 30 and 100 give rolls 0-29 to the first and 30-129 to the second.
            int roll = random.Next(totalWeight);
            for (int c = 0; c < candidates.Count; c++)
            {
                if (roll < candidates[c].weight)
                {
                    picked.Add(candidates[c]);
                    candidates.RemoveAt(c);
                    break;
                }

                roll -= candidates[c].weight;
            }
        }

        if (picked.Count == 0)
            return;

        int[] levels = new int[picked.Count];
        for (int i = 0; i < levels.Length; i++)
            levels[i] = 1;

        for (int point = picked.Count; point < basePowerLevel; point++)
            levels[random.Next(picked.Count)]++;

        for (int i = 0; i < picked.Count; i++)
        {
            if (picked[i].isSkill)
                skillBoostDict[picked[i].skill] = levels[i];
            else
                abilityBoost[picked[i].ability] = levels[i];
        }
    }

    /// <summary>
    /// The version's roll table with the weights of the balance: a skill's ArtifactSkillWeight
    /// entry, else DefaultArtifactSkillWeight, which abilities use too.
    /// </summary>
    static List<RollCandidate> GetRollCandidates(int version)
    {
        GameBalance balance = GameBalance.gameBalance;
        List<RollCandidate> candidates = new List<RollCandidate>();
        foreach (SkillType skill in RollSkillsV7)
        {
            int weight;
            if (balance.ArtifactSkillWeight == null || !balance.ArtifactSkillWeight.TryGetValue(skill, out weight))
                weight = balance.DefaultArtifactSkillWeight;

            candidates.Add(new RollCandidate { isSkill = true, skill = skill, weight = weight });
        }

        foreach (AbilityType ability in RollAbilitiesV7)
            candidates.Add(new RollCandidate { isSkill = false, ability = ability, weight = balance.DefaultArtifactSkillWeight });

        return candidates;
    }
}
