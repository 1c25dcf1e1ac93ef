/// <summary>
/// What a status effect comes from; StatusEffectController keeps one effect per source. Saves keep
/// the sources by value, so new ones go at the end.
/// </summary>
public enum StatusSource
{
    None,
    OcelotCritBuff
}
