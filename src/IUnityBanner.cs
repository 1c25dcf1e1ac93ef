/*
 * Declares only banner ad events, so outside code can only subscribe or unsubscribe. Raising the
 * events is left to the implementing class.
 */
using System;

public interface IUnityBanner
{
    event Action OnBannerAdLoaded;
    event Action OnBannerAdLeftApplication;
    event Action OnBannerAdScreenDismissed;
    event Action OnBannerAdScreenPresented;
    event Action OnBannerAdClicked;
    event Action<IronSourceError> OnBannerAdLoadFailed;
}
