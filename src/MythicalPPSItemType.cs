/// <summary>
/// The mythical machines that the mythical blocks build, one value each, in the balance's order
/// (GameBalance.mythicItemBalance is keyed by these). The values run 0 to 4 without gaps, as
/// MythicalBlockController.Reset and the store rows count through them by number.
/// </summary>
public enum MythicalPPSItemType
{
    LegendaryContraptionOfTheEnd,
    MythicalMachineOfFrost,
    DominatingDeviceOfIron,
    FabledGuantletOfFire,
    DaringDoodadOfDiscovery
}
