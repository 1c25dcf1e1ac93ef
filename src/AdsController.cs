using System;
using UnityEngine;

/// <summary>
/// Rewarded ads: whether one is ready, showing one for a placement, and what a watched ad
/// gives. The ad network (ironSource; the SuperSonic script on WebGL) reports back through
/// AdOpenedEventOccurred, AdCompleteSuccess, AdClosedEventOccured and AdFailedFromIronSource. A
/// reward is given only for the placement whose ad the game showed, and only once.
/// </summary>
public static class AdsController
{
    /// <summary>Where in the game a rewarded ad is offered; the name is the ad's placement name.</summary>
    public enum AdPlacements
    {
        RunicMachine,
        IdleReward
    }

    /// <summary>Raised with the placement when its ad was watched to the end and rewarded.</summary>
    public static event Action<AdPlacements> AdCompletedEvent;
    /// <summary>Raised when the ad on screen is closed.</summary>
    public static event Action AdClosedEvent;
    /// <summary>Raised when no ad could be shown.</summary>
    public static event Action AdFailedEvent;

    /// <summary>The placement whose ad was shown and not yet rewarded or failed; null when none.</summary>
    static AdPlacements? shownPlacement;

    /// <summary>True while an ad is on screen.</summary>
    public static bool IsAdOnScreen { get; private set; }

    public static bool IsAdReady(AdPlacements placement)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        if (Application.platform == RuntimePlatform.WebGLPlayer)
            return SuperSonicWebglEvents.IsAdAvailable;
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    /// <summary>
    /// Shows a rewarded ad for the placement; with none ready (or no network, or the runic machine's watches used up today) the player is told
    /// so and AdFailedEvent is raised.
    /// </summary>
    public static void ShowAdForPlacement(AdPlacements placement)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Fail("UI_POPUP/ERROR_NET_TITLE", "UI_POPUP/AD_ERROR_NET");
            return;
        }
        if (!IsAdReady(placement) || placement == AdPlacements.RunicMachine && !UIRunicMachineTab.IsMachineAvailable())
        {
            Fail("UI_POPUP/AD_UNAVAILABLE_TITLE", "UI_POPUP/AD_UNAVAILABLE_BODY");
            return;
        }
        shownPlacement = placement;
        if (Application.platform == RuntimePlatform.WebGLPlayer)
            SuperSonicWebglEvents.ShowAd(placement.ToString());
        else
            IronSource.Agent.showRewardedVideo(placement.ToString());
    }

    /// <summary>The ad of that placement was watched to the end: its reward, then AdCompletedEvent.</summary>
    public static void AdCompleteSuccess(string placementName)
    {
        AdPlacements placement;
        if (!Enum.TryParse(placementName, out placement) || shownPlacement != placement)
        {
            Debug.LogWarning("Ads: no reward for placement '" + placementName + "', which the game did not show.");
            return;
        }
        shownPlacement = null;
        GrantReward(placement);
        if (AdCompletedEvent != null)
            AdCompletedEvent(placement);
    }

    public static void AdOpenedEventOccurred()
    {
        IsAdOnScreen = true;
        AudioListener.pause = true;
    }

    public static void AdClosedEventOccured()
    {
        IsAdOnScreen = false;
        AudioListener.pause = false;
        if (AdClosedEvent != null)
            AdClosedEvent();
    }

    /// <summary>The ad network could not show the ad.</summary>
    public static void AdFailedFromIronSource(IronSourceError error)
    {
        Fail("UI_POPUP/AD_ERROR_TITLE", "UI_POPUP/AD_ERROR_BODY");
    }

    static void Fail(string titleTerm, string bodyTerm)
    {
        shownPlacement = null;
        UISimplePopup.CreatePopup(titleTerm, bodyTerm);
        if (AdFailedEvent != null)
            AdFailedEvent();
    }

    /// <summary>What the placement itself gives; the idle reward is doubled by its screen on AdCompletedEvent.</summary>
    static void GrantReward(AdPlacements placement)
    {
        switch (placement)
        {
            case AdPlacements.RunicMachine:
                UIRunicMachineTab.RecordWatch();
                RunicDust.Award(SubscriptionIAPController.IsSubscribed ? GameBalance.gameBalance.RunicMachineRewardElite : GameBalance.gameBalance.RunicMachineReward, RunicDust.RunicRewardOrigins.RunicMachine);
                break;
        }
    }
}
