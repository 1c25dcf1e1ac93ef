using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>The signed-in player's statistics on the game's server.</summary>
public static class PFUserData
{
    /// <summary>The statistic that holds the player's event team (TeamManager's teamStatName).</summary>
    public const string TeamStatName = "teamSelectionStat";

    /// <summary>The callback gets the player's value of the statistic; 0 when there is none or the server could not answer.</summary>
    public static void GetStatistic(string statisticName, Action<int> callback)
    {
        PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest
        {
            StatisticNames = new List<string> { statisticName }
        }, delegate(GetPlayerStatisticsResult result)
        {
            int value = 0;
            foreach (StatisticValue statistic in result.Statistics)
                if (statistic.StatisticName == statisticName)
                    value = statistic.Value;
            callback(value);
        }, delegate(PlayFabError error)
        {
            Analytics.LogPFError("GetStatistic-" + statisticName, error);
            callback(0);
        });
    }

    /// <summary>Stores the player's event team in TeamStatName.</summary>
    public static void UpdateUserStat(int teamId)
    {
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = TeamStatName, Value = teamId } }
        }, null, delegate(PlayFabError error)
        {
            Analytics.LogPFError("UpdateUserStat", error);
        });
    }
}
