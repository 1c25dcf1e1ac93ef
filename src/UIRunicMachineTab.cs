using UnityEngine;

/// <summary>
/// The runic machine: the player watches a rewarded ad (AdsController.AdPlacements.RunicMachine)
/// for runic, up to a number of watches a day (server day).
/// </summary>
public class UIRunicMachineTab : MonoBehaviour
{
    // The lifetime blocks after which the machine opens, as the offerwall does.
    const double BlocksToOpen = 100;

    /// <summary>True once the player has mined past the start of the game.</summary>
    public static bool CheckForRunicMachineEnabled()
    {
        return RecordsController.GetDoubleRecord(Record.LifetimeBlocks) >= BlocksToOpen;
    }

    /// <summary>True while today's watches are under the limit.</summary>
    public static bool IsMachineAvailable()
    {
        return WatchesToday() < GameBalance.gameBalance.RunicMachineWatchLimit;
    }

    /// <summary>Counts a watched runic machine ad for today.</summary>
    public static void RecordWatch()
    {
        GameData.runicMachineWatchCount = WatchesToday() + 1;
        GameData.runicMachineLastDay = PFServerTime.CurrentEstimatedServerDateTime.DayOfYear;
    }

    static int WatchesToday()
    {
        return GameData.runicMachineLastDay == PFServerTime.CurrentEstimatedServerDateTime.DayOfYear ? GameData.runicMachineWatchCount : 0;
    }
}
