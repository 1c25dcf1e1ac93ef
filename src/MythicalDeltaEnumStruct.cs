/// <summary>How a mythical machine's delta is given: every machine reports a whole number.</summary>
public enum MythicalDeltaEnumStruct
{
    Integer
}
