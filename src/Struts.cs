/// <summary>Enumerations shared by the store, the bosses and the save.</summary>
public static class Struts
{
    /// <summary>The items that each boss's soul levels up, giving picks per second.</summary>
    public enum BossPPSItem
    {
        BunnyItem,
        WitchItem,
        MeatloafItem,
        RiptideItem,
        QPIDItem,
        BoleMoleItem,
        GORGItem,
        DoggoItem,
        PaperItem,
        ChronosItem,
        SonoItem
    }
}
