/// <summary>The team ("heart") event's screen; it remembers the tab last opened (saved).</summary>
public class UIHeartEventScreen : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UIHeartEventScreen";

    public static int LastTabIndexMarked;

    public void MarkTab(int tabIndex)
    {
        LastTabIndexMarked = tabIndex;
    }
}
