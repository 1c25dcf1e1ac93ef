/// <summary>
/// The event names the call-to-action controller compares the active season with. They are the
/// values of SpecialEvent, so there is one set of seasons. The engine stand-in has no
/// UnityEngine.EventType and no file uses one, so this global name shadows nothing.
/// </summary>
public static class EventType
{
    public const SpecialEvent NONE = SpecialEvent.None;
}
