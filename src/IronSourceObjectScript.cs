/*
 * A Unity component that connects the IronSource SDK's rewarded videos and offerwall to the game.
 * Awake publishes the instance statically. Start subscribes to the SDK callbacks and the save-load
 * event, waits five seconds, then initializes the SDK with the device id. The close and reward
 * callbacks of a rewarded video can arrive in either order, and instance flags pair them so that
 * AdsController hears of one completion. Offerwall credits are awarded as runic dust, with records
 * used to drop repeated callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IronSourceObjectScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; while it is null, IsOfferwallEnabled returns false.
    /// </summary>
    public static IronSourceObjectScript ironSourceInstance;
    public static bool isOfferwallAvailable;
    /// <summary>
    /// This flag is static and nothing here clears it, so the credit-polling timer is added at most
    /// once even if the component is recreated.
    /// </summary>
    public static bool offerwallPerodicCheckInvoked = false;
    /// <summary>
    /// Becomes true only when InitIronSource runs with a non-empty key; it gates forwarding of
    /// pause events to the SDK.
    /// </summary>
    private bool enableAds = false;
    /// <summary>
    /// Set when the close callback arrives before the reward, so the later reward callback
    /// completes the ad at once.
    /// </summary>
    private bool AdClosed = false;
    /// <summary>
    /// Set when the reward arrives before the close; AdPendingPlacementName holds that placement
    /// for the completion made on close.
    /// </summary>
    private bool AdPendingReward = false;
    private string AdPendingPlacementName = string.Empty;
    public static void ShowOfferwall()
    {
        // Offline players see the error popup before the enabled check, even when the offerwall
        // would be off.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            UISimplePopup.CreatePopup("UI_POPUP/ERROR_NET_TITLE", "UI_POPUP/OFFERWALL_ERROR_OPEN");
            return;
        }
        
        // When the offerwall is disabled, nothing happens and no popup is shown.
        if (IronSourceObjectScript.IsOfferwallEnabled())
        {
            IronSource.Agent.showOfferwall();
        }
    }

    public static bool isOfferwallEligible = true; // used as a method of turning off offerwalls independent of the documents, usually due to some kind of shenanigans which we can determine server side
    /// <summary>
    /// Set when a loaded save shows fewer than 100 lifetime blocks; the next credit callback is
    /// then dropped once.
    /// </summary>
    public static bool isFreshLaunchOfferwall = false;
    public static bool IsOfferwallEnabled()
    {
        if (ironSourceInstance != null)
        {
            // Players below 100 lifetime blocks, for example 99, never see the offerwall.
            if (RecordsController.GetDoubleRecord(Record.LifetimeBlocks) < 100)
                return false;
            
            if (!isOfferwallEligible) return false;
            
            // SDK availability counts only while the balance override is on; with the override
            // off, the method falls through to false.
            if (GameBalance.gameBalance.offerwallOverride)
            {
                return (isOfferwallAvailable);
            }
        }
        
        return false;
    }

    public static void SetOfferwallEligibility(bool status)
    {
        isOfferwallEligible = status;
    }
    //INITIALIZATION & SETUP---------------------------------------
    //Awake will always happen first
    private void Awake()
    {
        ironSourceInstance = this;
    }
    //Start
    private IEnumerator Start()
    {
        //ad listeners
        InitAdCallbacks();
        // CheckOnLoadedData runs on every completed save load, not only the first.
        SaveSystem.LoadCompletedEvent += CheckOnLoadedData;

        // The callbacks are already hooked up before this delay, so no SDK event raised during
        // initialization is missed.
        yield return new WaitForSeconds(5f);
        //enable ironSource
        InitIronSource(PlatformController.DeviceID());
        
    }

    void CheckOnLoadedData()
    {
        if (RecordsController.GetDoubleRecord(Record.LifetimeBlocks) < 100)
            isFreshLaunchOfferwall = true;
    }
    

    //function that initializes the ironSource SDK
    private void InitIronSource(string uniqueUserId)
    {
        string appKey = "";
        // The SDK is initialized and enableAds set only when the key is non-empty; otherwise the
        // component stays subscribed but forwards no pause events.
        if(!string.IsNullOrEmpty(appKey))
        {
            enableAds = true;
            IronSource.Agent.setUserId(uniqueUserId);
            IronSource.Agent.setConsent(true);
            IronSourceConfig.Instance.setClientSideCallbacks(true);
            
            // Only the rewarded video and offerwall units are initialized.
            IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.OFFERWALL);
        }
    }

    private void InitAdCallbacks()
    {
        //reward video
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        // offerwall
        IronSourceEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
        IronSourceEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent += OfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent += GetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent += OfferwallAvailableEvent;
    }

    // The ad network's events and the load event are static: a listener that is gone hears them no more.
    void OnDestroy()
    {
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onOfferwallClosedEvent -= OfferwallClosedEvent;
        IronSourceEvents.onOfferwallOpenedEvent -= OfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent -= OfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent -= OfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent -= GetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent -= OfferwallAvailableEvent;
        SaveSystem.LoadCompletedEvent -= CheckOnLoadedData;
    }

    void OnApplicationPause(bool isPaused)
    {
        if (enableAds)
        {
            IronSource.Agent.onApplicationPause(isPaused);
        }
    }

    void CheckOfferwallCredits()
    {
        // Offline ticks are skipped; the repeating timer tries again on its next run.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            IronSource.Agent.getOfferwallCredits();
        }
    }

    void OfferwallAvailableEvent(bool canShowOfferwall)
    {
        isOfferwallAvailable = canShowOfferwall;
        
        if (canShowOfferwall && !offerwallPerodicCheckInvoked)
        {
            // The first time the offerwall becomes available, a repeating timer starts polling
            // credits through CheckOfferwallCredits.
            TimerController.AddStartTimer("CheckOfferwallCredits", 0f, 300f, true, CheckOfferwallCredits);
            offerwallPerodicCheckInvoked = true;
        }
    }
    
    void OfferwallOpenedEvent()
    {
        Analytics.LogEvent(
            AnalyticsEvent.OfferwallEvent,
            new Dictionary<string, object>()
            {
                {"content", "Open"},
            }
        );
    }

    void OfferwallShowFailedEvent(IronSourceError error)
    {
         Analytics.LogEvent(
            AnalyticsEvent.Error,
            new Dictionary<string, object>()
            {
                {"content", "IronSourceObjectScript"},
                {"type", "Error"},
                {"error", error.getDescription()},
            }
        );
    }

    void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        // The flagged callback is dropped without any award, record update or analytics, and the
        // flag is cleared so later credits go through.
        if (IronSourceObjectScript.isFreshLaunchOfferwall)
        {
            IronSourceObjectScript.isFreshLaunchOfferwall = false;
            return;
        }
        
        int credited = 0;
        int maxcredits = 0;
        // A missing or unparsable value leaves the count at 0.
        if (dict.ContainsKey("credits")) int.TryParse(dict["credits"].ToString(), out credited);
        if (dict.ContainsKey("totalCredits"))
        {
            int.TryParse(dict["totalCredits"].ToString(), out maxcredits);
            // If two callbacks both report a total of 40, the first stores 40 and awards its
            // credits, and the second finds 40 already stored and returns.
            if (maxcredits == RecordsController.GetIntRecord(Record.RunicOfferwallLastTotal)) // for some reason IS appears to toss the callback twice in quick succession, this results in both callbacks having same value as the last seen callback so we can ignore on repeat
                return;
            // Only positive totals are stored, so a -1 never replaces the last valid total.
            if(maxcredits > 0) // -1 denotes a validation error, store latest value as last seen so we know when to resolve the dual callbacks
                RecordsController.SetRecord(Record.RunicOfferwallLastTotal, maxcredits);
        }

        if (credited > 0)
        {
            // Also skipped when the RunicFromOfferwall record equals both credited and the total,
            // for example 15, 15 and 15.
            if (RecordsController.GetIntRecord(Record.RunicFromOfferwall) == credited && RecordsController.GetIntRecord(Record.RunicFromOfferwall) == maxcredits)
                return;
            
            RunicDust.Award(credited, RunicDust.RunicRewardOrigins.Offerwall);
            // The dust is awarded in every case; only the reward animation needs 100 or more
            // lifetime blocks.
            if (RecordsController.GetDoubleRecord(Record.LifetimeBlocks) >= 100)
            {
                UIScreenManager.Instance.Show(UIRunicRewardAnimation.PrefabScreenName);
                UIScreenManager.Instance.GetScreenComponent<UIRunicRewardAnimation>().SetRunicCount(credited);
            }
            
        }

        // Every positive credit that gets this far is logged with its total and counted as a
        // completion.
        if (credited > 0)
        {
            Analytics.LogEvent(
                AnalyticsEvent.OfferwallEvent,
                new Dictionary<string, object>()
                {
                    {"content", "Success"},
                    {"value", credited},
                    {"extra", maxcredits},
                }
            );
            
            RecordsController.IncrementRecord(Record.OfferwallCompletions);
        }
    }

    void GetOfferwallCreditsFailedEvent(IronSourceError error)
    {
        Analytics.LogEvent(
            AnalyticsEvent.Error,
            new Dictionary<string, object>()
            {
                {"content", "IronSourceObjectScript"},
                {"type", "Error"},
                {"error", "OW-Check: " +error.getErrorCode() + " : " + error.getDescription()},
            }
        );
    }
    void OfferwallClosedEvent()
    {
        // The screen orientation is checked again after the offerwall closes.
        GameLogic.MultiPassScreenOrientationCheck();
    }

    void RewardedVideoAdClosedEvent()
    {
        GameLogic.MultiPassScreenOrientationCheck();
        // If the reward already arrived, the ad completes now with the stored placement; otherwise
        // AdClosed lets the reward callback complete it.
        if (AdPendingReward)
        {
            AdPendingReward = AdClosed = false;
            AdsController.AdCompleteSuccess(AdPendingPlacementName);
            AdPendingPlacementName = string.Empty;
        }
        else
        {
            AdClosed = true;
        }

        // AdsController hears of every close, after any completion made just above.
        AdsController.AdClosedEventOccured();
    }
    
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        // The close already happened, so the ad completes now with this placement and the pairing
        // state is cleared.
        if (AdClosed)
        {
            AdPendingReward = AdClosed = false;
            AdPendingPlacementName = string.Empty;
            AdsController.AdCompleteSuccess(placement.getPlacementName());
        }
        else
        {
            // The placement is kept until the close callback completes the ad.
            AdPendingPlacementName = placement.getPlacementName();
            AdPendingReward = true;
        }
    }

    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        AdsController.AdFailedFromIronSource(error);

        Analytics.LogEvent(
            AnalyticsEvent.Error,
            new Dictionary<string, object>()
            {
                {"content", "IronSourceObjectScript"},
                {"type", "Error"},
                {"error", "RV-Fail: " +error.getErrorCode() + " : " + error.getDescription()},
            }
        );

    }
    void RewardedVideoAdOpenedEvent()
    {
        AdsController.AdOpenedEventOccurred();
    }
    /// <summary>
    /// These three handlers are subscribed but do nothing.
    /// </summary>
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
    }
    void RewardedVideoAdStartedEvent()
    {

    }
    void RewardedVideoAdEndedEvent()
    {

    }
}
