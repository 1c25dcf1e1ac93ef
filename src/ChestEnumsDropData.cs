[System.Serializable]
public partial class ChestEnumsDropData
{
    /// <summary>
    /// Each field holds one ChestDropData and has no initializer, so any field left unset stays
    /// null and readers should allow for that. Because the class is marked serializable, renaming
    /// or removing a field can stop data saved under the old name from loading into it.
    /// </summary>
    public ChestDropData tutorial;
    public ChestDropData preabilitytutorial;
    public ChestDropData free ;
    public ChestDropData picksink ;
    /// <summary>
    /// The boss_ fields give one drop table per boss, with boss_default as a separate entry beside
    /// them; nothing in this class picks between them.
    /// </summary>
    public ChestDropData boss_default ;

    public ChestDropData boss_meatloaf ;
    public ChestDropData boss_riptide ;
    public ChestDropData boss_gorg ;

    public ChestDropData boss_adalae ;
    public ChestDropData boss_spookyadalae ;

    public ChestDropData boss_bole ;
    public ChestDropData boss_qpid_heart ;
    public ChestDropData boss_qpid ;
    public ChestDropData boss_bunny ;

    public ChestDropData boss_paper ;
    public ChestDropData boss_paper_scroll ;

    public ChestDropData boss_chronos ;

    public ChestDropData boss_sono ;

    public ChestDropData boss_frankpie ;

    public ChestDropData boss_doggo ;

    public ChestDropData boss_riptide_lucky;

    public ChestDropData boss_doggo_snow;

    /// <summary>
    /// The standard chest tiers are independent fields, so changing one tier's data leaves the
    /// others untouched.
    /// </summary>
    public ChestDropData iron;
    public ChestDropData silver;
    public ChestDropData gold;
    public ChestDropData diamond;
    public ChestDropData supermagical;

    public ChestDropData ender;
    public ChestDropData doubleender;

    /// <summary>
    /// The premium versions of the top three standard tiers are separate fields rather than flags,
    /// so each needs its own data.
    /// </summary>
    public ChestDropData goldPremium;
    public ChestDropData diamondPremium;
    public ChestDropData supermagicalPremium;


    /// <summary>
    /// Most seasonal and event sets below follow a free, regular, premium or a free, small, large
    /// pattern, with one field per variant.
    /// </summary>
    public ChestDropData pumpkin_free;
    public ChestDropData pumpkin;
    public ChestDropData pumpkinPremium;

    public ChestDropData turkey_free;
    public ChestDropData turkey;
    public ChestDropData turkeyPremium;

    public ChestDropData winter_free;
    public ChestDropData winter;
    public ChestDropData winterPremium;

    public ChestDropData easter_free;
    public ChestDropData eastersmall;
    public ChestDropData easterPremium;

    /// <summary>
    /// bossrush and mlparty add extra variants beyond that three-part pattern.
    /// </summary>
    public ChestDropData bossrush_free;
    public ChestDropData bossrush;
    public ChestDropData bossrush_winning;
    public ChestDropData bossrush_premium;

    public ChestDropData mlparty_free;
    public ChestDropData mlparty_boss;
    public ChestDropData mlparty;
    public ChestDropData mlparty_premium;

    public ChestDropData pickaxechest;

    public ChestDropData ampcode;

    public ChestDropData heart_free;
    public ChestDropData heart_small;
    public ChestDropData heart_premium;
    /// <summary>
    /// The three suffixed large-prize fields are separate from the unsuffixed heart_large_prize.
    /// </summary>
    public ChestDropData heart_large_prize_amour;
    public ChestDropData heart_large_prize_disdain;
    public ChestDropData heart_large_prize_zeal;
    public ChestDropData heart_large_prize;

    public ChestDropData lucky_free;
    public ChestDropData lucky_small;
    public ChestDropData lucky_large;
    /// <summary>
    /// lucky is the only set with a fourth, x_large size.
    /// </summary>
    public ChestDropData lucky_x_large;

    public ChestDropData aquatic_free;
    public ChestDropData aquatic_small;
    public ChestDropData aquatic_large;

    public ChestDropData nether_aquatic_free;
    public ChestDropData nether_aquatic_small;
    public ChestDropData nether_aquatic_large;

    public ChestDropData garden_free;
    public ChestDropData garden_small;
    public ChestDropData garden_large;

    public ChestDropData buff_free;
    public ChestDropData buff_small;
    public ChestDropData buff_large;

    public ChestDropData scroll_free;
    public ChestDropData scroll_small;
    public ChestDropData scroll_large;


}
