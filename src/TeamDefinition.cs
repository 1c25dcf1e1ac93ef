using System;
using UnityEngine;

/// <summary>
/// One team of a team event: its id (the value of the player's team statistic), its name term,
/// its logo and the server account whose statistic holds the team's score.
/// </summary>
[Serializable]
public class TeamDefinition
{
    public int id;
    public string term;
    public Sprite teamLogo;
    /// <summary>The team's account on the game's server; its leaderboard entry is the team's score.</summary>
    public string teamPlayerIDProduction;

    /// <summary>The team's account on the server the game talks to.</summary>
    public string GetPlayerIDForEnvironment()
    {
        return teamPlayerIDProduction;
    }
}
