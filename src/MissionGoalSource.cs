/// <summary>
/// Lists goal sources in order. EventBadge is 0 and therefore the default, not NoEvent.
/// </summary>
public enum MissionGoalSource
{ 
    EventBadge,
    EventGoal,
    NoEvent
}
