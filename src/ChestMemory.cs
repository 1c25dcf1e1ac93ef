using System;

/// <summary>
/// Counts the chests opened since the last pickaxe drop, per ChestMemoryIndex; when a count reaches
/// its GameBalance limit (ChestMemoryOrganicPickaxe for found chests, ChestMemoryIAPPickaxe for
/// premium ones) the next chest drops a pickaxe. The save keeps the counts.
/// </summary>
public class ChestMemory
{
    public static readonly ChestMemory instance = new ChestMemory();

    /// <summary>The counts by ChestMemoryIndex.</summary>
    public int[] counts = new int[Enum.GetValues(typeof(ChestMemoryIndex)).Length];

    public int[] Serialize()
    {
        return (int[])counts.Clone();
    }

    /// <summary>Counts one chest opened; true when this chest is due a pickaxe.</summary>
    public bool CountChest(ChestMemoryIndex index)
    {
        counts[(int)index]++;
        return counts[(int)index] >= GetLimit(index);
    }

    /// <summary>Starts the count over after a pickaxe dropped.</summary>
    public void ResetCount(ChestMemoryIndex index)
    {
        counts[(int)index] = 0;
    }

    static int GetLimit(ChestMemoryIndex index)
    {
        switch (index)
        {
            case ChestMemoryIndex.PickaxeIAP:
                return GameBalance.gameBalance.ChestMemoryIAPPickaxe;
            case ChestMemoryIndex.PickaxeEventOrganic:
                return GameBalance.gameBalance.ChestMemoryOrganicEventPickaxe;
            case ChestMemoryIndex.PickaxeEventIAP:
                return GameBalance.gameBalance.ChestMemoryIAPEventPickaxe;
            default:
                return GameBalance.gameBalance.ChestMemoryOrganicPickaxe;
        }
    }
}
