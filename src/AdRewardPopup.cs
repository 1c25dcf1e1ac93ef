using I2.Loc;

/// <summary>
/// The flyby popup that tells of a picks reward (an ad watched or a share made), with the amount
/// in its text.
/// </summary>
public class AdRewardPopup : FlybyPopup
{
    /// <summary>The picks the reward is worth.</summary>
    public readonly double reward;
    /// <summary>True when the reward came from a rewarded ad.</summary>
    public readonly bool fromAd;
    /// <summary>True when the reward came from sharing the game.</summary>
    public readonly bool fromShare;

    public AdRewardPopup(bool fromAd, double reward, bool fromShare)
        : base(ScriptLocalization.Get(fromShare ? "UI_POPUP/SHARE_REWARD_TITLE" : "UI_POPUP/AD_REWARD_TITLE"),
               ScriptLocalization.Get(fromShare ? "UI_POPUP/SHARE_REWARD_BODY" : "UI_POPUP/AD_REWARD_BODY").Replace("{[NUM]}", UIPickCount.CreateShortPicksString(reward)),
               DefaultDuration)
    {
        this.fromAd = fromAd;
        this.reward = reward;
        this.fromShare = fromShare;
    }
}
