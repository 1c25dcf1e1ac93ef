using System.Collections.Generic;
using Fentetix;

/// <summary>
/// The team events and their teams (Resources/ScriptableObjects/EventTeamConfigScriptableObject),
/// and the leaderboard that ranks the teams' accounts.
/// </summary>
public class EventTeamConfigScriptableObject : ScriptableSingleton<EventTeamConfigScriptableObject>
{
    public string LeaderboardIDForTeams = "teamContributions";
    public List<EventTeamConfig> EventTeamConfigs = new List<EventTeamConfig>();

    /// <summary>The team with that id in any event, or null.</summary>
    public TeamDefinition GetTeamForID(int id)
    {
        foreach (EventTeamConfig config in EventTeamConfigs)
            foreach (TeamDefinition team in config.TeamDefinitions)
                if (team.id == id)
                    return team;
        return null;
    }
}
