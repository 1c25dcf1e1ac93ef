/*
 * Declares banner events like IUnityBanner's. Here each non-failure event passes an
 * IronSourceAdInfo, and the load failure event passes only an IronSourceError.
 */
using System;

public interface IUnityLevelPlayBanner
{
    event Action<IronSourceAdInfo> OnAdLoaded;
    event Action<IronSourceAdInfo> OnAdLeftApplication;
    event Action<IronSourceAdInfo> OnAdScreenDismissed;
    event Action<IronSourceAdInfo> OnAdScreenPresented;
    event Action<IronSourceAdInfo> OnAdClicked;
    event Action<IronSourceError> OnAdLoadFailed;
}
