/*
 * Declares rewarded video events. OnAdRewarded and OnAdClicked pass an IronSourcePlacement along
 * with the ad info. OnAdShowFailed pairs an error with ad info, and OnAdUnavailable takes no
 * arguments.
 */
using System;


public interface IUnityLevelPlayRewardedVideo
{
    event Action<IronSourceError, IronSourceAdInfo> OnAdShowFailed;
    event Action<IronSourceAdInfo> OnAdOpened;
    event Action<IronSourceAdInfo> OnAdClosed;
    event Action<IronSourcePlacement,IronSourceAdInfo> OnAdRewarded;
    event Action<IronSourcePlacement,IronSourceAdInfo> OnAdClicked;
    event Action <IronSourceAdInfo> OnAdAvailable;
    event Action OnAdUnavailable;
}
