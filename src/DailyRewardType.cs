/// <summary>
/// Lists four reward kinds numbered 0 to 3. Chest is 0 and the default.
/// </summary>
public enum DailyRewardType
{
    Chest,
    Runic,
    MysteryBlock,
    EggBundle

}
