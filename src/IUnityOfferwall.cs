/*
 * Declares offerwall events. Credits arrive as a Dictionary<string, object>, so handlers have to
 * cast each value. Availability is passed as a bool, and failures pass an IronSourceError.
 */
using System;
using System.Collections.Generic;

public interface IUnityOfferwall
{
    event Action<IronSourceError> OnOfferwallShowFailed;
    event Action OnOfferwallOpened;
    event Action OnOfferwallClosed;
    event Action<IronSourceError> OnGetOfferwallCreditsFailed;
    event Action<Dictionary<string, object>> OnOfferwallAdCredited;
    event Action<bool> OnOfferwallAvailable;
}
