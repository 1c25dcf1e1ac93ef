using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skill tree: a skill is unlocked once it has a level. A skill's stat (SkillData) is its
/// level plus the levels artifacts add (ModifySkillBoost) times its value per level, applied
/// under the skill's name by FullSkillRefresh. A scene object; Instance is the live one.
/// </summary>
public class SkillController : MonoBehaviour
{
    static SkillController s_instance;

    readonly Dictionary<SkillType, int> m_skillBoosts = new Dictionary<SkillType, int>();

    /// <summary>The scene's skill controller; null until one has woken.</summary>
    public static SkillController Instance
    {
        get { return s_instance; }
    }

    void Awake()
    {
        s_instance = this;
        RefreshSkillPointCost();
    }

    /// <summary>The picks the next skill point costs (see RefreshSkillPointCost).</summary>
    public double NextSkillPointCost { get; private set; }

    /// <summary>Raised when skill points are bought, spent on a skill or given back by a reset.</summary>
    public event Action SkillPointsChanged;

    /// <summary>NextSkillPointCost in the short picks form.</summary>
    public string NextSkillPointCostString
    {
        get { return UIPickCount.CreateShortPicksString(NextSkillPointCost); }
    }

    /// <summary>True when the player has the picks for the next skill point.</summary>
    public bool CanPurchaseSkillPoint()
    {
        return GameData.currentPicks >= NextSkillPointCost;
    }

    /// <summary>
    /// Buys a skill point with NextSkillPointCost picks: it is earned and waits to be spent, and the
    /// next point costs more. Without the picks nothing changes and false is returned.
    /// </summary>
    public bool PurchaseSkillPoint()
    {
        if (!CanPurchaseSkillPoint())
            return false;
        GameData.SpendPicks(NextSkillPointCost);
        GameData.skillPointsEarned++;
        GameData.skillPointsPending++;
        RefreshSkillPointCost();
        RaiseSkillPointsChanged();
        return true;
    }

    /// <summary>
    /// Spends a pending skill point on the skill: one level more, applied at once. Without a
    /// pending point nothing changes and false is returned.
    /// </summary>
    public bool UpgradeSkill(SkillType skill)
    {
        if (GameData.skillPointsPending <= 0)
            return false;
        GameData.skillPointsPending--;
        GameData.skillLevels[(int)skill]++;
        RefreshSkill(skill);
        RaiseSkillPointsChanged();
        return true;
    }

    /// <summary>Resets the tree: every level spent on a skill comes back as a pending point.</summary>
    public void ResetSkillTree()
    {
        int refund = 0;
        for (int i = 0; i < GameData.skillLevels.Length; i++)
        {
            refund += GameData.skillLevels[i];
            GameData.skillLevels[i] = 0;
        }
        GameData.skillPointsPending += refund;
        FullSkillRefresh();
        RaiseSkillPointsChanged();
    }

    void RaiseSkillPointsChanged()
    {
        if (SkillPointsChanged != null)
            SkillPointsChanged();
    }

    /// <summary>
    /// Works out the next skill point's cost from the balance: the n-th point costs
    /// EarlyScalar·n^EarlyExp + EarlyOffset up to EarlyGameCrossover, n^MidExp + MidOffset up to
    /// LateGameCrossover, and n^LateExp + LateOffset after that.
    /// </summary>
    public void RefreshSkillPointCost()
    {
        GameBalance balance = GameBalance.gameBalance;
        int n = GameData.skillPointsEarned + 1;
        if (n <= balance.EarlyGameCrossover)
            NextSkillPointCost = balance.EarlyScalar * Math.Pow(n, balance.EarlyExp) + balance.EarlyOffset;
        else if (n <= balance.LateGameCrossover)
            NextSkillPointCost = Math.Pow(n, balance.MidExp) + balance.MidOffset;
        else
            NextSkillPointCost = Math.Pow(n, balance.LateExp) + balance.LateOffset;
    }

    public static bool IsSkillUnlocked(SkillType skill)
    {
        return GameData.skillLevels[(int)skill] > 0;
    }

    /// <summary>The skill's data (its stat and its icon); null when the data has no entry for it.</summary>
    public static SkillData GetSkillData(SkillType skill)
    {
        return SkillControllerData.Instance.GetSkillData(skill);
    }

    /// <summary>
    /// Sets the levels artifacts add to the skill (replacing the earlier boost) and applies the
    /// skill's stat with it at once, so a boost set back to 0 takes effect even when no
    /// FullSkillRefresh follows.
    /// </summary>
    public void ModifySkillBoost(SkillType skill, int boost)
    {
        m_skillBoosts[skill] = boost;
        RefreshSkill(skill);
    }

    public int GetSkillBoost(SkillType skill)
    {
        int boost;
        return m_skillBoosts.TryGetValue(skill, out boost) ? boost : 0;
    }

    /// <summary>The skill's level with its boost.</summary>
    public int GetSkillLevel(SkillType skill)
    {
        return GameData.skillLevels[(int)skill] + GetSkillBoost(skill);
    }

    /// <summary>Applies every skill's stat from its level and boost; a skill at level 0 gives none.</summary>
    public void FullSkillRefresh()
    {
        foreach (SkillType skill in Enum.GetValues(typeof(SkillType)))
            RefreshSkill(skill);
    }

    void RefreshSkill(SkillType skill)
    {
        SkillData data = GetSkillData(skill);
        if (data == null || !data.givesStat)
            return;

        int level = GetSkillLevel(skill);
        if (level > 0)
            StatController.UpdatePlayerStat(data.stat, skill, level * data.statPerLevel);
        else
            StatController.RemoveStatModifier(data.stat, skill);
    }
}
