/// <summary>The picks per second of the equipment items.</summary>
public static class PPSGear
{
    /// <summary>What the item produces at that level: its base rate for every level.</summary>
    public static double GetPPSrateForItem(PPSItem item, int level)
    {
        return item.basePPS * level;
    }
}
