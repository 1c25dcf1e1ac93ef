/*
 * Lists two request kinds. GetLeaderboardAroundPlayer is 0 and the default value.
 */
using System;

[Serializable]
public enum LeaderboardRequestType
{
    GetLeaderboardAroundPlayer,
    GetLeaderboard
}
