// Stand-in for the ironSource SDK's plain types (global namespace): IronSourceError,
// IronSourceAdInfo, IronSourcePlacement, IronSourceImpressionData, IronSourceAdUnits and
// IronSourceConfig; they hold their values and do nothing else.

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        code = errorCode;
        description = errorDescription;
    }

    public int getErrorCode() { return code; }
    public string getDescription() { return description; }
    public override string ToString() { return code + " : " + description; }
}

/// <summary>What an ad unit reports about the ad it shows; no ad is shown here, so none is made.</summary>
public class IronSourceAdInfo
{
}

/// <summary>A rewarded-video placement, by its name.</summary>
public class IronSourcePlacement
{
    readonly string placementName;

    public IronSourcePlacement(string placementName) { this.placementName = placementName; }

    public string getPlacementName() { return placementName; }
    public override string ToString() { return placementName; }
}

/// <summary>What an ad impression reports; no ad is shown here, so none is made.</summary>
public class IronSourceImpressionData
{
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string OFFERWALL = "offerwall";
}

public class IronSourceConfig
{
    static readonly IronSourceConfig instance = new IronSourceConfig();
    public static IronSourceConfig Instance { get { return instance; } }

    /// <summary>Offerwall credits reported to the app (not only to the game's server); the stand-in always reports them.</summary>
    public void setClientSideCallbacks(bool status) { }
}
