// Stand-in for the ironSource SDK's IronSourceEvents (global namespace): the static events the game
// subscribes to for rewarded videos and the offerwall; the stand-in IronSource agent raises them.
using System;
using System.Collections.Generic;

public static class IronSourceEvents
{
    // Rewarded video.
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    // Offerwall.
    public static event Action onOfferwallOpenedEvent;
    public static event Action onOfferwallClosedEvent;
    public static event Action<bool> onOfferwallAvailableEvent;
    public static event Action<IronSourceError> onOfferwallShowFailedEvent;
    /// <summary>Keys "credits" (this credit), "totalCredits" (all credited so far) and "totalCreditsFlag".</summary>
    public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
    /// <summary>
    /// Nothing in this stub ever raises this event, so a failed credit request is never reported
    /// here; the SDK raises it when getOfferwallCredits fails.
    /// </summary>
    public static event Action<IronSourceError> onGetOfferwallCreditsFailedEvent;

    internal static void RewardedVideoAdOpened() { onRewardedVideoAdOpenedEvent?.Invoke(); }
    internal static void RewardedVideoAdClosed() { onRewardedVideoAdClosedEvent?.Invoke(); }
    internal static void RewardedVideoAdStarted() { onRewardedVideoAdStartedEvent?.Invoke(); }
    internal static void RewardedVideoAdEnded() { onRewardedVideoAdEndedEvent?.Invoke(); }
    internal static void RewardedVideoAvailabilityChanged(bool available) { onRewardedVideoAvailabilityChangedEvent?.Invoke(available); }
    internal static void RewardedVideoAdRewarded(IronSourcePlacement placement) { onRewardedVideoAdRewardedEvent?.Invoke(placement); }
    internal static void RewardedVideoAdShowFailed(IronSourceError error) { onRewardedVideoAdShowFailedEvent?.Invoke(error); }
    internal static void OfferwallOpened() { onOfferwallOpenedEvent?.Invoke(); }
    internal static void OfferwallClosed() { onOfferwallClosedEvent?.Invoke(); }
    internal static void OfferwallAvailable(bool available) { onOfferwallAvailableEvent?.Invoke(available); }
    internal static void OfferwallShowFailed(IronSourceError error) { onOfferwallShowFailedEvent?.Invoke(error); }
    internal static void OfferwallAdCredited(Dictionary<string, object> credit) { onOfferwallAdCreditedEvent?.Invoke(credit); }
}
