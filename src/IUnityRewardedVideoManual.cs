/*
 * Declares a parameterless ready event and a load failure event carrying an IronSourceError.
 */
using System;

public interface IUnityRewardedVideoManual
{
    event Action OnRewardedVideoAdReady;
    event Action<IronSourceError> OnRewardedVideoAdLoadFailed;
}
