/*
 * While this component is enabled, the chosen pickaxe's ActiveDamage stat is set to positive
 * infinity; disabling the component removes that modifier.
 */
using UnityEngine;

/// <summary>
/// Instantly breaks all blocks
/// </summary>

public class InstantBlockBreakHelper : MonoBehaviour 
{
    public Pickaxe pickaxeEnumToUse;
    
    private void OnEnable()
    {
        StatController.UpdatePlayerStat(Stat.ActiveDamage, pickaxeEnumToUse, float.PositiveInfinity);
    }

    private void OnDisable()
    {
        StatController.RemoveStatModifier(Stat.ActiveDamage, pickaxeEnumToUse);
    }
}
