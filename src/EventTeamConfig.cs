using System;
using System.Collections.Generic;

/// <summary>The teams of one team event.</summary>
[Serializable]
public class EventTeamConfig
{
    public SpecialEvent specialEvent;
    public List<TeamDefinition> TeamDefinitions = new List<TeamDefinition>();
}
