using System;

/// <summary>One saved double record.</summary>
[Serializable]
public class RecordDoubleData
{
    public Record record;
    public double value;
}
