/// <summary>
/// The Ender Chest pickaxe: counts the ender chests it has opened and the ender pearls they gave
/// (saved with the game).
/// </summary>
public class EnderChestPickaxeScript : PickaxeScript
{
    /// <summary>Ender pearls the pickaxe has given.</summary>
    public static int EnderPearlsUnlocked;

    /// <summary>Ender chests the pickaxe has opened.</summary>
    public static int EnderChestsOpened;
}
