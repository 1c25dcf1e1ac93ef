/*
 * Exercises the game's online services (PlayFab login and device linking, server time, news from
 * title data, IronSource rewarded ads and offerwall, Unity IAP purchases and the VIP subscription)
 * by starting either GameLogic alone or the whole scene and stepping StandInPlayer time until the
 * answers arrive. The constructor resets PlayFab.StandIn, IronSource.StandIn and
 * UnityPurchasing.StandIn and clears the static playfabID and watch count, on top of SceneTest's
 * fresh data folder and prefs, so every test begins with no account. Tests that check a popup
 * first build a UIScreenManager holding a UISimplePopup and assert on the term key that its title
 * text shows. Handlers added to static events are removed in finally blocks, so later tests do not
 * count them.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Accounts, server time, news, ads, purchases and the subscription, through the game's start.</summary>
    public class ServicesTests : SceneTest
    {
        public ServicesTests()
        {
            PlayFab.StandIn.Restart();
            IronSource.StandIn.Reset();
            UnityPurchasing.StandIn.Reset();
            // An empty playfabID is the logged-out state; the failed-login test asserts it is
            // still empty at its end.
            GameData.playfabID = "";
            GameData.runicMachineWatchCount = 0;
        }

        /// <summary>The game's start, run until its login (and the store) answered.</summary>
        static void StartGame()
        {
            // GameLogic is the only object added, so the start runs without the rest of the scene.
            Add<GameLogic>();
            // One second of game time is long enough for the login and the store to answer, as
            // every test that uses StartGame relies on.
            StandInPlayer.Advance(1f);
        }

        /// <summary>The screen manager with the simple popup, whose title text is returned.</summary>
        static TextMeshProUGUI AddPopup(out UIScreenManager manager)
        {
            manager = Add<UIScreenManager>();
            // The popup is a child of the manager under its PrefabScreenName, the name the manager
            // finds and shows it by, and it stays inactive until shown.
            var popup = AddScreen<UISimplePopup>(manager, UISimplePopup.PrefabScreenName);
            popup.titleText = Part<TextMeshProUGUI>(popup);
            // The body text is given as well so the popup has both texts to fill; only the title
            // is returned for the asserts.
            popup.bodyText = Part<TextMeshProUGUI>(popup);
            return popup.titleText;
        }

        [Fact]
        public void TheFirstStartCreatesAnAccountAndTheNextStartLogsIntoIt()
        {
            int logins = 0;
            // The handler is kept in a variable so the same delegate can be removed in the finally
            // block.
            Action counted = () => logins++;
            PFAuthController.OnLoginEvent += counted;
            try
            {
                StartGame();
                string account = GameData.playfabID;
                Assert.False(string.IsNullOrEmpty(account));
                Assert.Equal(account, PlayFab.StandIn.FindAccountByCustomId(GameData.CustomID));
                Assert.Equal(1, logins);

                // The second launch: Application.Quit saves the prefs, PlayerPrefs.Reload reads
                // them back and playfabID is cleared, so the matching ID asserted afterwards must
                // come from a new login, which logins reaching 2 confirms.
                Application.Quit();
                StandInPlayer.Reset();
                PlayFab.StandIn.Restart();
                PlayerPrefs.Reload();
                GameData.playfabID = "";
                StartGame();

                Assert.Equal(account, GameData.playfabID);
                Assert.Equal(2, logins);
            }
            finally
            {
                PFAuthController.OnLoginEvent -= counted;
            }
        }

        [Fact]
        public void AFailedLoginAndTheGuardCallTheFailCallback()
        {
            // A custom ID with no account behind it makes the login fail within half a second.
            GameData.CustomID = "a-custom-id-with-no-account";
            StartGame();
            int ok = 0, failed = 0;

            PFAuthController.PlayFabAuth(true, () => ok++, () => failed++);
            StandInPlayer.Advance(0.5f);
            Assert.Equal(1, failed);

            // No custom ID and no Steam user: nothing is sent, and the 25 s guard gives up.
            GameData.CustomID = "";
            PFAuthController.PlayFabAuth(false, () => ok++, () => failed++);
            // After 24 s the guard has not yet fired, so failed is still 1 from the first attempt;
            // two more seconds pass 25 s and it fires once.
            StandInPlayer.Advance(24f);
            Assert.Equal(1, failed);
            StandInPlayer.Advance(2f);
            Assert.Equal(2, failed);
            Assert.Equal(0, ok);
            Assert.Equal("", GameData.playfabID);
        }

        [Fact]
        public void DeviceSyncLinksTheCustomIdAndDeLinksToANewAccount()
        {
            // The popup is needed because a refused or successful de-link reports through it.
            TextMeshProUGUI popupTitle = AddPopup(out UIScreenManager manager);
            StartGame();
            string account = GameData.playfabID, customId = GameData.CustomID;

            // A device that lost its custom ID gets the account's own back and logs in again.
            GameData.CustomID = "";
            DeviceSync.CreateAndLinkCustomID();
            StandInPlayer.Advance(0.5f);
            Assert.Equal(customId, GameData.CustomID);
            Assert.Equal(account, GameData.playfabID);

            // Not synced: the de-link is refused with its failure popup.
            GameData.accountSyncedFB = false;
            DeviceSync.DeLinkToNewCustomID();
            StandInPlayer.Advance(0.5f);
            Assert.Equal("UI_POPUP/SYNC_ERROR_INACTIVE_TITLE", popupTitle.text);
            Assert.Equal(customId, GameData.CustomID);

            GameData.accountSyncedFB = true;
            // With the account synced, the de-link succeeds: a new custom ID with its own new
            // account, and accountSyncedFB cleared again.
            DeviceSync.DeLinkToNewCustomID();
            StandInPlayer.Advance(0.5f);
            Assert.Equal("UI_POPUP/DELINK_SUCCESS_TITLE", popupTitle.text);
            Assert.NotEqual(customId, GameData.CustomID);
            string newAccount = PlayFab.StandIn.FindAccountByCustomId(GameData.CustomID);
            Assert.NotNull(newAccount);
            Assert.NotEqual(account, newAccount);
            Assert.False(GameData.accountSyncedFB);
        }

        [Fact]
        public void ServerTimeComesFromTheServerAndFallsBackToTheDeviceClockBeforeIt()
        {
            // Only GameLogic is added and no time passes, so the time request goes out before any
            // login.
            Add<GameLogic>();
            int answers = 0;
            PFServerTime.CheckPFUnixTime(false, () => answers++);
            Assert.False(PFServerTime.TimeInitalized);
            // Until server time is initialised, expiry is judged against the device clock: a
            // message that ended 60 s ago is expired, one ending in 60 s is not.
            long deviceNow = Fentetix.Common.ToUnixTime(DateTime.UtcNow);
            Assert.True(new NewsMessage { hasExpirationTime = true, expirationTime = deviceNow - 60 }.IsExpired());
            Assert.False(new NewsMessage { hasExpirationTime = true, expirationTime = deviceNow + 60 }.IsExpired());

            // Asked before the login: the server refuses, and the callback waits for a later ask.
            StandInPlayer.Advance(1f);
            Assert.Equal(0, answers);
            // After the second ask, answers reaches exactly 1 within 0.2 s and the estimate then
            // lies within 2 s of the device's UTC clock.
            PFServerTime.CheckPFUnixTime(true, () => answers++);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(1, answers);
            Assert.True(PFServerTime.TimeInitalized);
            Assert.InRange((PFServerTime.CurrentEstimatedServerDateTime - DateTime.UtcNow).TotalSeconds, -2, 2);
        }

        [Fact]
        public void ARewardedAdIsShownOnlyWhenReadyAndRewardsItsPlacementOnce()
        {
            TextMeshProUGUI popupTitle = AddPopup(out UIScreenManager manager);
            StartGame();
            int failures = 0, completed = 0;
            Action failed = () => failures++;
            Action<AdsController.AdPlacements> done = p => completed++;
            AdsController.AdFailedEvent += failed;
            AdsController.AdCompletedEvent += done;
            try
            {
                // No video is ready yet: the ad fails once, the unavailable popup shows and
                // nothing is put on screen.
                AdsController.ShowAdForPlacement(AdsController.AdPlacements.RunicMachine);
                Assert.Equal(1, failures);
                Assert.Equal("UI_POPUP/AD_UNAVAILABLE_TITLE", popupTitle.text);
                Assert.False(IronSource.StandIn.IsRewardedVideoShowing);

                IronSource.StandIn.MakeRewardedVideoReady();
                // One tick lets the controller see the video that just became ready.
                StandInPlayer.Tick(0.1f);
                Assert.True(AdsController.IsAdReady(AdsController.AdPlacements.RunicMachine));
                int runic = RunicDust.GetCount();
                AdsController.ShowAdForPlacement(AdsController.AdPlacements.RunicMachine);
                Assert.True(IronSource.StandIn.IsRewardedVideoShowing);

                // The ad network's listener reports the watched ad (both closed and rewarded), maybe twice.
                AdsController.AdCompleteSuccess("RunicMachine");
                AdsController.AdCompleteSuccess("RunicMachine");
                Assert.Equal(runic + 1, RunicDust.GetCount());
                Assert.Equal(1, completed);
            }
            finally
            {
                AdsController.AdFailedEvent -= failed;
                AdsController.AdCompletedEvent -= done;
            }
        }

        [Fact]
        public void APurchaseThatTheStoreRefusesGrantsNothing()
        {
            TextMeshProUGUI popupTitle = AddPopup(out UIScreenManager manager);
            StartGame();
            // The valid-purchase record is read first so the test can check it is unchanged at the
            // end.
            int purchased = 0, valid = RecordsController.GetIntRecord(Record.IAPsPurchasedValid);

            // No purchase has been told to pay, so the store refuses it and the failure popup
            // shows.
            IAPController.Purchase(IAP.RunicSmall, p => purchased++);
            StandInPlayer.Advance(0.2f);
            Assert.Equal("UI_POPUP/IAP_FAILED_TITLE", popupTitle.text);

            // The subscription is refused the same way: the callback never runs, the record stays
            // and no subscription starts.
            IAPController.Purchase(IAP.RunicSubscription, p => purchased++);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(0, purchased);
            Assert.Equal(valid, RecordsController.GetIntRecord(Record.IAPsPurchasedValid));
            Assert.False(SubscriptionIAPController.IsSubscribed);
        }

        [Fact]
        public void TheVipScreenShowsNoSubscriptionAndTheEliteCollectPaysOnlyASubscriber()
        {
            StartMining();
            StandInPlayer.Advance(1f);
            var manager = UIScreenManager.Instance;
            int runic = RunicDust.GetCount();

            // Without a subscription the VIP screen shows the expired term and x0 with the collect
            // button disabled, and pressing collect anyway adds nothing.
            manager.Show("UIVIPScreen");
            var vip = manager.GetActiveScreenComponent<UIVIPScreen>();
            StandInPlayer.Advance(0.5f);
            Assert.Equal("UI_POPUP/ELITE_EXPIRED", vip.eliteExpire.Term);
            Assert.Equal("x0", vip.runicCountText.text);
            Assert.False(vip.collectRunicButton.interactable);
            vip.OnCollectRunicButton();
            Assert.Equal(runic, RunicDust.GetCount());

            // The store is told to pay the next purchase of the subscription's product ID, so this
            // purchase succeeds.
            UnityPurchasing.StandIn.PayNextPurchase(IAPController.ProductId(IAP.RunicSubscription), 30);
            IAPController.Purchase(IAP.RunicSubscription);
            StandInPlayer.Advance(0.2f);
            Assert.True(SubscriptionIAPController.IsSubscribed);
            // Showing the screen again refreshes it with the new subscription: the expires-in term
            // and 20 runic to collect.
            manager.Show("UIVIPScreen");
            StandInPlayer.Advance(0.5f);
            Assert.Equal("UI_POPUP/ELITE_EXPIRES_IN", vip.eliteExpire.Term);
            Assert.Equal("x20", vip.runicCountText.text);

            // Collect is pressed twice but pays 20 only once, and the reward animation screen
            // shows +20.
            vip.OnCollectRunicButton();
            vip.OnCollectRunicButton();
            Assert.Equal(runic + 20, RunicDust.GetCount());
            Assert.Equal("+20", manager.GetActiveScreenComponent<UIRunicRewardAnimation>().runicCountText.text);
        }

        [Fact]
        public void TheNewsComesFromTitleDataWithoutExpiredMessages()
        {
            StartGame();

            // The news list keeps the "welcome" message and leaves out "spring-sale"; the first
            // message's title is read in the current language.
            Assert.Contains(PFNewsController.NewsMessages, m => m.id == "welcome");
            Assert.DoesNotContain(PFNewsController.NewsMessages, m => m.id == "spring-sale");
            Assert.Equal("Welcome, miner!", PFNewsController.NewsMessages[0].content[0].GetTitleForCurrentLanguage());
        }

        [Fact]
        public void TheAchievementsPromptRecordsTheAnswer()
        {
            StartMining();
            var manager = UIScreenManager.Instance;
            GameData.AchievementPopUpReply = false;
            manager.Show("UIAchievePopup");
            var no = manager.GetActiveScreenComponent<UIAchievePopup>();
            // Answering no records that a reply was given with no achievements authorisation, and
            // after a tick the popup component is destroyed, which makes it test false.
            no.OnNo();
            StandInPlayer.Tick(0.1f);
            Assert.True(GameData.AchievementPopUpReply);
            Assert.False(GameData.UserAchievementAuth);
            Assert.False(no);

            GameData.AchievementPopUpReply = false;
            manager.Show("UIAchievePopup");
            var yes = manager.GetActiveScreenComponent<UIAchievePopup>();
            // Answering yes records the reply with authorisation granted and destroys this popup
            // too.
            yes.OnYes();
            StandInPlayer.Tick(0.1f);
            Assert.True(GameData.AchievementPopUpReply);
            Assert.True(GameData.UserAchievementAuth);
            Assert.False(yes);
        }

        [Fact]
        public void TheRunicMachinesLastWatchOfTheDayPaysThenTheNextIsRefusedAndTheHudsPipShowsIt()
        {
            StartMining();
            RunicMachineAvailablePip pip = UnityEngine.Object.FindObjectOfType<RunicMachineAvailablePip>();
            RecordsController.IncrementRecord(Record.LifetimeBlocks, 100d);
            // The count is one below the daily limit and the last day is today by server time, so
            // exactly one more watch is allowed today.
            GameData.runicMachineWatchCount = GameBalance.gameBalance.RunicMachineWatchLimit - 1;
            GameData.runicMachineLastDay = PFServerTime.CurrentEstimatedServerDateTime.DayOfYear;
            IronSource.StandIn.MakeRewardedVideoReady();
            StandInPlayer.Tick(0.1f);
            // With a ready video and a watch left, the HUD pip shows its available sprite.
            pip.CheckForEnable();
            Assert.Same(pip.availSprite, pip.runicImagePip.sprite);
            int runic = RunicDust.GetCount();
            AdsController.ShowAdForPlacement(AdsController.AdPlacements.RunicMachine);
            // The completed video pays one runic dust and uses up the last watch.
            IronSource.StandIn.CompleteRewardedVideo();
            StandInPlayer.Advance(0.5f);
            Assert.Equal(runic + 1, RunicDust.GetCount());

            IronSource.StandIn.MakeRewardedVideoReady();
            StandInPlayer.Tick(0.1f);
            // At the limit the pip turns to its unavailable sprite, and the ad is refused with the
            // scene's own popup even though a video is ready.
            pip.CheckForEnable();
            Assert.Same(pip.unavailSprite, pip.runicImagePip.sprite);
            AdsController.ShowAdForPlacement(AdsController.AdPlacements.RunicMachine);
            Assert.False(IronSource.StandIn.IsRewardedVideoShowing);
            Assert.Equal("UI_POPUP/AD_UNAVAILABLE_TITLE", UIScreenManager.Instance.GetActiveScreenComponent<UISimplePopup>().titleText.text);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheAdListenerPaysAWatchedAdOnceWhicheverOfCloseAndRewardComesFirst(bool closedFirst)
        {
            StartMining();
            IronSource.StandIn.MakeRewardedVideoReady();
            StandInPlayer.Tick(0.1f);
            int runic = RunicDust.GetCount();

            AdsController.ShowAdForPlacement(AdsController.AdPlacements.RunicMachine);
            // Both orders of the listener's close and reward callbacks are run by the theory and
            // must pay exactly one runic dust.
            IronSource.StandIn.CompleteRewardedVideo(closedFirst);
            StandInPlayer.Advance(0.5f);

            Assert.Equal(runic + 1, RunicDust.GetCount());
        }

        [Fact]
        public void AFreshPlayersFirstOfferwallCreditIsConsumedAndLaterCreditsPayOnceWithTheirRecord()
        {
            // Empty record lists make this a fresh player, with no lifetime blocks.
            RecordsController.LoadSerializedLists(null, null, null);
            StartMining();
            IronSource.StandIn.OfferwallTotalCredits = 0;
            int runic = RunicDust.GetCount();
            // The first credit of a fresh launch is consumed without paying any runic dust.
            IronSource.StandIn.CreditOfferwall(10);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(runic, RunicDust.GetCount());

            // The player passes 100 lifetime blocks and quits, so the count is saved for the next
            // start.
            RecordsController.IncrementRecord(Record.LifetimeBlocks, 150d);
            StandInPlayer.Quit();
            // The next start, in a new process: the saved player is past 100 blocks.
            Unload();
            // The next process would start with the fresh-launch flag off, so it is cleared by
            // hand here.
            IronSourceObjectScript.isFreshLaunchOfferwall = false;
            StartMining();
            // Now the credit pays 10 runic dust, adds one offerwall completion and shows +10 on
            // the reward animation.
            IronSource.StandIn.CreditOfferwall(10);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(runic + 10, RunicDust.GetCount());
            Assert.Equal(1, RecordsController.GetIntRecord(Record.OfferwallCompletions));
            Assert.Equal("+10", UIScreenManager.Instance.GetScreenComponent<UIRunicRewardAnimation>().runicCountText.text);

            // The same total again is a repeated callback.
            IronSource.StandIn.OfferwallTotalCredits = 10;
            // A callback reporting the total already counted pays nothing more.
            IronSource.StandIn.CreditOfferwall(10);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(runic + 10, RunicDust.GetCount());
        }
    }
}
