/// <summary>The kinds of event the game logs through Analytics.</summary>
public enum AnalyticsEvent
{
    CTAEvent,
    Error,
    OfferwallEvent,
    ResetGame,
    ShareInit
}
