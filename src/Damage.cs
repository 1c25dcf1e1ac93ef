using System;

/// <summary>
/// The damage of a hit with the pickaxe in hand: its blueprint's base damage, raised by a tenth
/// for every level above the first, and its chance of a critical hit, which does double damage.
/// </summary>
public static class Damage
{
    public const double CritMultiplier = 2d;
    const double DamagePerLevel = 0.1d;

    public static double CurrentDamage { get; private set; }
    public static float CurrentCritChance { get; private set; }

    static Damage()
    {
        UpdateCurrentStats();
    }

    public static void UpdateCurrentStats()
    {
        Pickaxe pickaxe = PickaxeController.ActivePickaxe;
        PickaxeController.PickaxeBlueprint blueprint;
        if (!GameBalance.gameBalance.PickaxeDef.TryGetValue(pickaxe, out blueprint))
            blueprint = new PickaxeController.PickaxeBlueprint(pickaxe);
        int level = Math.Max(1, PickaxeController.GetLevel(pickaxe));
        CurrentDamage = blueprint.baseDamage * (1d + DamagePerLevel * (level - 1));
        CurrentCritChance = blueprint.critChance;
    }
}
