/*
 * Adds or removes a stat modifier from UnityEvents, and removes it when destroyed.
 */
using UnityEngine;

public class StatAdderHelper : MonoBehaviour
{
    public enum StatAdderHelperSources
    {
        Source1,
        Badge,
        BuffStat
    }

    public float StatValue;
    public Stat StatToUse;

    public void ApplyStat()
    {
        if (StatToUse == Stat.OverallPPSPercent)
        {
            // OverallPPSPercent also turns on UIPickCount's multiplier flag, and RemoveStat turns
            // it off.
            UIPickCount.PPSMulitplierEnabled = true;
        }

        // Every instance registers under the same origin, Source1.
        StatController.UpdatePlayerStat(StatToUse, StatAdderHelperSources.Source1, StatValue);
    }

    public void RemoveStat()
    {
        if (StatToUse == Stat.OverallPPSPercent)
        {
            UIPickCount.PPSMulitplierEnabled = false;
        }

        // Removes every modifier with origin Source1, not just this component's stat.
        StatController.RemoveAllStatModifiersForOrigin(StatAdderHelperSources.Source1);
    }

    private void OnDestroy()
    {
        RemoveStat();
    }
}
