using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's lifetime records: counts (int), totals (double) and texts (string), each kept by
/// record, saved through the three serialized lists.
/// </summary>
public static class RecordsController
{
    static readonly Dictionary<Record, int> intRecords = new Dictionary<Record, int>();
    static readonly Dictionary<Record, double> doubleRecords = new Dictionary<Record, double>();
    static readonly Dictionary<Record, string> stringRecords = new Dictionary<Record, string>();

    public static int GetIntRecord(Record record)
    {
        int value;
        return intRecords.TryGetValue(record, out value) ? value : 0;
    }

    public static double GetDoubleRecord(Record record)
    {
        double value;
        return doubleRecords.TryGetValue(record, out value) ? value : 0d;
    }

    public static void SetRecord(Record record, int value)
    {
        intRecords[record] = value;
    }

    public static void IncrementRecord(Record record)
    {
        intRecords[record] = GetIntRecord(record) + 1;
    }

    /// <summary>Adds to a total record, such as the lifetime blocks or picks.</summary>
    public static void IncrementRecord(Record record, double amount)
    {
        doubleRecords[record] = GetDoubleRecord(record) + amount;
    }

    /// <summary>Fills the save's lists with every record (and restores nothing).</summary>
    public static void FillSerializedLists(ref List<RecordIntData> ints, ref List<RecordDoubleData> doubles, ref List<RecordStringData> strings)
    {
        ints = intRecords.OrderBy(r => r.Key).Select(r => new RecordIntData { record = r.Key, value = r.Value }).ToList();
        doubles = doubleRecords.OrderBy(r => r.Key).Select(r => new RecordDoubleData { record = r.Key, value = r.Value }).ToList();
        strings = stringRecords.OrderBy(r => r.Key).Select(r => new RecordStringData { record = r.Key, value = r.Value }).ToList();
    }

    /// <summary>The lists as one string, in their order, for the save's hash.</summary>
    public static string GenerateSerializedString(ref List<RecordIntData> ints, ref List<RecordDoubleData> doubles, ref List<RecordStringData> strings)
    {
        return string.Join(",", ints.Select(r => r.record + ":" + r.value))
            + ";" + string.Join(",", doubles.Select(r => r.record + ":" + r.value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)))
            + ";" + string.Join(",", strings.Select(r => r.record + ":" + r.value));
    }

    // save
    /// <summary>Puts the saved records back (replacing the current ones).</summary>
    public static void LoadSerializedLists(List<RecordIntData> ints, List<RecordDoubleData> doubles, List<RecordStringData> strings)
    {
        intRecords.Clear();
        doubleRecords.Clear();
        stringRecords.Clear();
        if (ints != null)
            foreach (RecordIntData data in ints)
                intRecords[data.record] = data.value;
        if (doubles != null)
            foreach (RecordDoubleData data in doubles)
                doubleRecords[data.record] = data.value;
        if (strings != null)
            foreach (RecordStringData data in strings)
                stringRecords[data.record] = data.value;
    }
}
