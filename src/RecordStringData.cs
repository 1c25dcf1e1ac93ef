using System;

/// <summary>One saved string record.</summary>
[Serializable]
public class RecordStringData
{
    public Record record;
    public string value;
}
