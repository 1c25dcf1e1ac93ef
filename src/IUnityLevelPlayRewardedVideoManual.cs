/*
 * Declares a ready event carrying ad info and a load failure event carrying an error.
 */
using System;

public interface IUnityLevelPlayRewardedVideoManual
{
    event Action<IronSourceAdInfo> OnAdReady;
    event Action<IronSourceError> OnAdLoadFailed;
}
