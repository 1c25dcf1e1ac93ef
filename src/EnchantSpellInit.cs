using UnityEngine;

/// <summary>
/// On the enchant effect's object: while the effect lives, each block broken gives extra blocks
/// (a BlockAdder modifier under the given origin), removed with the effect.
/// </summary>
public class EnchantSpellInit : MonoBehaviour
{
    StatAdderHelper.StatAdderHelperSources m_source;
    bool m_applied;

    /// <summary>Applies blocks extra blocks per break under the origin source.</summary>
    public void SetData(StatAdderHelper.StatAdderHelperSources source, int blocks)
    {
        m_source = source;
        m_applied = true;
        StatController.UpdatePlayerStat(Stat.BlockAdder, source, blocks);
    }

    void OnDestroy()
    {
        if (m_applied)
            StatController.RemoveStatModifier(Stat.BlockAdder, m_source);
    }
}
