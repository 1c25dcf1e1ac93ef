using System;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Leaderboards on the game's server, by statistic name. The callback always runs: with the
/// result, or with null when the server could not answer.
/// </summary>
public static class PFLeaderboard
{
    /// <summary>
    /// count entries from position start. previousVersion asks for the leaderboard's previous
    /// version (the last season) instead of the current one.
    /// </summary>
    public static void GetLeaderboard(string statisticName, int start, int count, bool previousVersion, Action<GetLeaderboardResult> callback)
    {
        if (previousVersion)
        {
            WithPreviousVersion(statisticName, version => Request(statisticName, start, count, version, callback), () => callback(null));
            return;
        }
        Request(statisticName, start, count, null, callback);
    }

    /// <summary>count entries around the player (the player alone for 1); previousVersion as in GetLeaderboard.</summary>
    public static void GetLeaderboardAroundPlayer(string statisticName, int count, bool previousVersion, Action<GetLeaderboardAroundPlayerResult> callback)
    {
        if (previousVersion)
        {
            WithPreviousVersion(statisticName, version => RequestAroundPlayer(statisticName, count, version, callback), () => callback(null));
            return;
        }
        RequestAroundPlayer(statisticName, count, null, callback);
    }

    static void Request(string statisticName, int start, int count, int? version, Action<GetLeaderboardResult> callback)
    {
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
        {
            StatisticName = statisticName,
            StartPosition = start,
            MaxResultsCount = count,
            Version = version
        }, callback, delegate(PlayFabError error)
        {
            Analytics.LogPFError("GetLeaderboard-" + statisticName, error);
            callback(null);
        });
    }

    static void RequestAroundPlayer(string statisticName, int count, int? version, Action<GetLeaderboardAroundPlayerResult> callback)
    {
        PlayFabClientAPI.GetLeaderboardAroundPlayer(new GetLeaderboardAroundPlayerRequest
        {
            StatisticName = statisticName,
            MaxResultsCount = count,
            Version = version
        }, callback, delegate(PlayFabError error)
        {
            Analytics.LogPFError("GetLeaderboardAroundPlayer-" + statisticName, error);
            callback(null);
        });
    }

    /// <summary>Reads the leaderboard's current version and goes on with the one before it.</summary>
    static void WithPreviousVersion(string statisticName, Action<int> then, Action failed)
    {
        Request(statisticName, 0, 1, null, delegate(GetLeaderboardResult current)
        {
            if (current == null)
                failed();
            else
                then(current.Version - 1);
        });
    }
}
