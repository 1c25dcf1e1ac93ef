// Stand-in for the ironSource SDK's agent (global namespace IronSource.Agent): there is no ad
// network here, so no rewarded video or offerwall is ever ready and nothing pays, unless a test's
// own call (IronSource.StandIn) makes an ad ready, completes it or credits the offerwall.
// Events reach IronSourceEvents' subscribers on a later frame through a hidden runner.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class IronSource
{
    const string DefaultRewardedVideoPlacement = "DefaultRewardedVideo";

    static readonly IronSource agent = new IronSource();
    public static IronSource Agent { get { return agent; } }

    bool rewardedVideoReady;
    bool offerwallReady;
    /// <summary>The placement of the rewarded video on screen; null when none is.</summary>
    string showingPlacement;
    bool offerwallShowing;
    int pendingCredits;

    // With no ad network, the key, the user, the consent and the pause have nowhere to go.
    public void init(string appKey, params string[] adUnits) { }
    public void setConsent(bool consent) { }
    public void setUserId(string userId) { }
    public void onApplicationPause(bool isPaused) { }

    // Rewarded video.
    public bool isRewardedVideoAvailable() { return rewardedVideoReady; }

    /// <summary>
    /// With no ad ready the show fails (onRewardedVideoAdShowFailedEvent). With one, the ad opens
    /// and starts, is no longer available, and stays on screen until the test completes or closes it.
    /// </summary>
    public void showRewardedVideo(string placementName)
    {
        if (!rewardedVideoReady || showingPlacement != null)
        {
            Later(() => IronSourceEvents.RewardedVideoAdShowFailed(NoAds()));
            return;
        }
        rewardedVideoReady = false;
        showingPlacement = string.IsNullOrEmpty(placementName) ? DefaultRewardedVideoPlacement : placementName;
        Later(() =>
        {
            IronSourceEvents.RewardedVideoAvailabilityChanged(false);
            IronSourceEvents.RewardedVideoAdOpened();
            IronSourceEvents.RewardedVideoAdStarted();
        });
    }

    // Offerwall.
    /// <summary>With no offerwall ready the show fails; with one, it opens until the test closes it.</summary>
    public void showOfferwall()
    {
        if (!offerwallReady || offerwallShowing)
        {
            Later(() => IronSourceEvents.OfferwallShowFailed(NoAds()));
            return;
        }
        offerwallShowing = true;
        Later(IronSourceEvents.OfferwallOpened);
    }

    /// <summary>Delivers credits the test granted that have not been reported yet; none: nothing happens.</summary>
    public void getOfferwallCredits() { Later(DeliverCredits); }

    static IronSourceError NoAds() { return new IronSourceError(509, "No ads to show"); }

    void DeliverCredits()
    {
        if (pendingCredits <= 0) return;
        int credits = pendingCredits;
        pendingCredits = 0;
        int total = OfferwallLedger.Total + credits;
        OfferwallLedger.Total = total;
        IronSourceEvents.OfferwallAdCredited(new Dictionary<string, object>
        {
            { "credits", credits },
            { "totalCredits", total },
            { "totalCreditsFlag", false },
        });
    }

    /// <summary>
    /// Hooks for tests (a test's own calls; the game never calls these). Nothing here happens unless
    /// a test asks for it.
    /// </summary>
    public static class StandIn
    {
        /// <summary>A rewarded video has loaded: it is available (availability event on a later frame).</summary>
        public static void MakeRewardedVideoReady()
        {
            agent.rewardedVideoReady = true;
            Later(() => IronSourceEvents.RewardedVideoAvailabilityChanged(true));
        }

        public static bool IsRewardedVideoShowing { get { return agent.showingPlacement != null; } }

        /// <summary>
        /// The player watched the video on screen to its end: on a later frame ended, then rewarded
        /// and closed (closed first when closedBeforeRewarded), as a real ad may send them.
        /// </summary>
        public static void CompleteRewardedVideo(bool closedBeforeRewarded = false)
        {
            var reward = new IronSourcePlacement(TakeShowingPlacement());
            Later(() =>
            {
                IronSourceEvents.RewardedVideoAdEnded();
                if (closedBeforeRewarded) IronSourceEvents.RewardedVideoAdClosed();
                IronSourceEvents.RewardedVideoAdRewarded(reward);
                if (!closedBeforeRewarded) IronSourceEvents.RewardedVideoAdClosed();
            });
        }

        /// <summary>The player closed the video on screen before its end: closed, no reward.</summary>
        public static void CloseRewardedVideo()
        {
            TakeShowingPlacement();
            Later(IronSourceEvents.RewardedVideoAdClosed);
        }

        static string TakeShowingPlacement()
        {
            string placement = agent.showingPlacement;
            if (placement == null) throw new InvalidOperationException("No rewarded video is showing: call MakeRewardedVideoReady and let the game show it first.");
            agent.showingPlacement = null;
            return placement;
        }

        /// <summary>The offerwall has loaded: it is available (availability event on a later frame).</summary>
        public static void MakeOfferwallReady()
        {
            agent.offerwallReady = true;
            Later(() => IronSourceEvents.OfferwallAvailable(true));
        }

        public static bool IsOfferwallShowing { get { return agent.offerwallShowing; } }

        /// <summary>The player left the offerwall on screen.</summary>
        public static void CloseOfferwall()
        {
            if (!agent.offerwallShowing) throw new InvalidOperationException("The offerwall is not showing.");
            agent.offerwallShowing = false;
            Later(IronSourceEvents.OfferwallClosed);
        }

        /// <summary>
        /// The player earned credits on the offerwall: onOfferwallAdCreditedEvent on a later frame,
        /// with the running total kept in persistentDataPath/ironsource-standin.json.
        /// </summary>
        public static void CreditOfferwall(int credits)
        {
            if (credits <= 0) throw new ArgumentOutOfRangeException(nameof(credits));
            agent.pendingCredits += credits;
            Later(agent.DeliverCredits);
        }

        /// <summary>All credits reported so far (the "totalCredits" of the next credit is this plus its credits).</summary>
        public static int OfferwallTotalCredits
        {
            get { return OfferwallLedger.Total; }
            set { OfferwallLedger.Total = value; }
        }

        /// <summary>Nothing ready, nothing showing, no pending credits or events, as at a new start.</summary>
        public static void Reset()
        {
            agent.rewardedVideoReady = agent.offerwallReady = agent.offerwallShowing = false;
            agent.showingPlacement = null;
            agent.pendingCredits = 0;
            queue.Clear();
            OfferwallLedger.Reload();
        }
    }

    /// <summary>The ad network's record of the offerwall credits it has reported, kept across starts.</summary>
    static class OfferwallLedger
    {
        sealed class State
        {
            public int TotalCredits;
        }

        static State state;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "ironsource-standin.json"); } }

        static State Loaded
        {
            get
            {
                string path = FilePath;
                if (state == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    state = File.Exists(path) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(path)) ?? new State() : new State();
                }
                return state;
            }
        }

        internal static int Total
        {
            get { return Loaded.TotalCredits; }
            set
            {
                Loaded.TotalCredits = value;
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(state, Formatting.Indented));
            }
        }

        internal static void Reload() { state = null; }
    }

    // The event queue, stepped by a hidden runner once per frame.
    static readonly List<(int frame, Action raise)> queue = new List<(int, Action)>();
    static Runner runner;

    sealed class Runner : MonoBehaviour
    {
        void Update() { Step(); }
    }

    static void Later(Action raise)
    {
        if (!runner)
        {
            // No runner: first use, or StandInPlayer.Reset() dropped the world with its pending events.
            queue.Clear();
            GameObject go = new GameObject("[IronSource]");
            go.hideFlags = HideFlags.HideAndDontSave;
            runner = go.AddComponent<Runner>();
        }
        queue.Add((Time.frameCount, raise));
    }

    /// <summary>Raises the events queued on an earlier frame, in order.</summary>
    static void Step()
    {
        int frame = Time.frameCount;
        var due = queue.Where(q => q.frame < frame).ToList();
        queue.RemoveAll(q => q.frame < frame);
        foreach (var q in due)
        {
            try { q.raise(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
