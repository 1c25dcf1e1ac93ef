/// <summary>
/// The popup with the festive egg a bunny creep brings. While it is up, no mob is summoned.
/// </summary>
public class UIFestiveEggPopup : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UIFestiveEggPopup";

    /// <summary>True while the egg popup is the screen shown on top.</summary>
    public static bool EggsShown
    {
        get { return UIScreenManager.Instance != null && UIScreenManager.Instance.GetActiveScreenName() == PrefabScreenName; }
    }

    /// <summary>Opens the egg popup.</summary>
    public static void CreateFestiveEgg()
    {
        UIScreenManager.Instance.Show(PrefabScreenName);
    }
}
