/// <summary>
/// Puts a pickaxe in the player's hand from the scene's side (the model in the scene follows
/// PickaxeController.PickaxeSwitched).
/// </summary>
public static class PickaxeGO_Controller
{
    /// <summary>
    /// Takes the pickaxe in hand through PickaxeController.SwitchPickaxe (refused for a locked
    /// one: false). The three flags ask for the model's switch effects (the prestige asks for
    /// none); the scene here draws no model, so they change nothing.
    /// </summary>
    public static bool setActivePickaxe(Pickaxe pickaxe, bool effect1, bool effect2, bool effect3)
    {
        return PickaxeController.SwitchPickaxe(pickaxe);
    }
}
