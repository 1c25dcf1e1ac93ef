/*
 * Declares interstitial ad events. OnAdShowFailed passes both an IronSourceError and an
 * IronSourceAdInfo, while OnAdLoadFailed passes only the error. The other events pass only ad
 * info.
 */
using System;

public interface IUnityLevelPlayInterstitial
{
    event Action<IronSourceError, IronSourceAdInfo> OnAdShowFailed;
    event Action<IronSourceError> OnAdLoadFailed;
    event Action<IronSourceAdInfo> OnAdReady;
    event Action<IronSourceAdInfo> OnAdOpened;
    event Action<IronSourceAdInfo> OnAdClosed;
    event Action<IronSourceAdInfo> OnAdShowSucceeded;
    event Action<IronSourceAdInfo> OnAdClicked;
}
