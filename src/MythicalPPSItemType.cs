/// <summary>The mythical machines and items that the mythical blocks build.</summary>
public enum MythicalPPSItemType
{
    Pearl,
    Ice,
    Iron,
    FireHammer,
    EmeraldStaff,
    DaringDoodadOfDiscovery,
    DominatingDeviceOfIron,
    FabledGuantletOfFire,
    LegendaryContraptionOfTheEnd,
    MythicalMachineOfFrost
}
