/*
 * Declares two events, and each passes an IronSourceImpressionData to its handlers.
 */
using System;

public interface IUnityImpressionData
{
    event Action<IronSourceImpressionData> OnImpressionDataReady;
    event Action<IronSourceImpressionData> OnImpressionSuccess;
}
