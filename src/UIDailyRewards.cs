/// <summary>
/// The daily reward screen; the social tab's daily button opens it.
/// </summary>
public class UIDailyRewards : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UIDailyRewards";

    /// <summary>Shows the daily reward screen.</summary>
    public static void ShowDailyReward()
    {
        UIScreenManager.Instance.Show(PrefabScreenName);
    }
}
