using System;

/// <summary>One saved int record.</summary>
[Serializable]
public class RecordIntData
{
    public Record record;
    public int value;
}
