/// <summary>
/// Holds a BlockIndex, an int cost and a double as a plain value struct with no behavior.
/// </summary>
public struct MythicalBalanceStruct
{
    public BlockIndex BlockCostType;
    public int BlockCost;
    public double PPSPercentPrestige;
}
