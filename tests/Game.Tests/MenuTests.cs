/*
 * Exercises the menu tabs and screens against a running game. The constructor starts mining for
 * each test and clears the artifacts, runic dust, tutorials, player ID, snowmon timer, badge
 * count, season and buff it touches, so each test builds exactly the state its check needs. Tests
 * open tabs with ProgressionTests.MenuTab and press buttons by calling their handlers. They then
 * read the active screen, or the popup controller's shown count and current popup, to see what
 * opened.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The menu tabs and screens: the artifact tab's slots, the social tab, the snowmon screen, sharing and the buff display.</summary>
    public class MenuTests : SceneTest
    {
        /// <summary>
        /// The screen manager of the game started in the constructor; the snowmon test starts a new
        /// game and takes its own.
        /// </summary>
        readonly UIScreenManager screens;

        public MenuTests()
        {
            StartMining();
            screens = UIScreenManager.Instance;
            StandInPlayer.Advance(1f);
            ArtifactController.instance.ResetAll();
            // Spending the whole count leaves runic dust at zero, so each test's award sets the
            // exact balance.
            RunicDust.Spend(RunicDust.GetCount(), "test");
            for (int i = 0; i < GameData.tutorialsCompleted.Length; i++)
                GameData.tutorialsCompleted[i] = false;
            GameData.playfabID = "";
            GameData.snowmonVisitTimer = 0;
            GameData.activeBlockInventory[126] = 0;
            EventController.ACTIVE_SEASON = SpecialEvent.None;
            BuffEventController.currentBuffStatusEffect = null;
            StatController.RemoveAllStatModifiersForOrigin(StatAdderHelper.StatAdderHelperSources.BuffStat);
        }

        [Fact]
        public void BuyingAnArtifactSlotSpendsTheRunicAndAddsTheSlot()
        {
            UIArtifactTab tab = ProgressionTests.MenuTab<UIArtifactTab>();
            // The first bought slot costs three times ArtifactSlotRunicCost and the next four
            // times. Awarding the price plus 5 leaves exactly 5 after the first purchase.
            int price = GameBalance.gameBalance.ArtifactSlotRunicCost * 3;
            RunicDust.Award(price + 5, RunicDust.RunicRewardOrigins.Offerwall);

            tab.OnAddSlotButton();
            UISpendRunicPopup popup = screens.GetActiveScreenComponent<UISpendRunicPopup>();
            Assert.Equal(price.ToString(), popup.costText.text);
            popup.Accept();

            Assert.Equal(5, RunicDust.GetCount());
            // One slot bought brings the slot total to 4.
            Assert.Equal(1, ArtifactController.instance.artifactSlotsUnlocked);
            Assert.Equal(4, ArtifactController.instance.numArtifactSlots);

            // The next slot costs more than is left: nothing is given, the popup offers more runic.
            tab.OnAddSlotButton();
            popup = screens.GetActiveScreenComponent<UISpendRunicPopup>();
            Assert.Equal((GameBalance.gameBalance.ArtifactSlotRunicCost * 4).ToString(), popup.costText.text);
            popup.Accept();
            Assert.Equal(5, RunicDust.GetCount());
            Assert.Equal(1, ArtifactController.instance.artifactSlotsUnlocked);
            // The need-more title is checked only after a short tick.
            StandInPlayer.Tick(0.01f);
            Assert.Equal(ScriptLocalization.Get("UI_POPUP/SPENDRUNIC_NEED_MORE_TITLE"), screens.GetActiveScreenComponent<UISpendRunicPopup>().titleText.text);
        }

        [Fact]
        public void WithTenSlotsBoughtThePopupSaysTheMaximumIsReached()
        {
            UIArtifactTab tab = ProgressionTests.MenuTab<UIArtifactTab>();
            RunicDust.Award(100000, RunicDust.RunicRewardOrigins.Offerwall);
            // Deserialize with 10 slots unlocked and empty arrays for the rest sets the slot count
            // straight to the maximum, without spending runic.
            ArtifactController.instance.Deserialize(new int[0], new int[0], new int[0], 10, null, new bool[0], new int[0], new bool[0]);

            tab.OnAddSlotButton();

            Assert.Equal(ScriptLocalization.Get("UI_POPUP/MAX_ARTIFACTS_REACHED_TITLE"), screens.GetActiveScreenComponent<UISimplePopup>().titleText.text);
            Assert.Equal(100000, RunicDust.GetCount());
        }

        [Fact]
        public void TheArtifactTabAppearsWithTheFirstArtifactAndStaysAfterwards()
        {
            UIArtifactTab tab = ProgressionTests.MenuTab<UIArtifactTab>();
            // Entry 2 of the tab targets is the artifact tab's button. It is hidden first so the
            // test can see the first artifact turn it on.
            GameObject tabButton = tab.tabController.tabTargetData[2].moveTarget.gameObject;
            tabButton.SetActive(false);

            Assert.False(tab.CheckFTEVisible());
            Assert.False(tabButton.activeSelf);

            ArtifactController.instance.AddNewArtifact(ArtifactController.instance.GenerateNewArtifact(2));
            Assert.True(tab.CheckFTEVisible());
            Assert.True(tabButton.activeSelf);
            // The tab turning visible also ends the ArtifactMenuSeen tutorial.
            Assert.False(TutorialController.IsTutorialEnabled(TutorialType.ArtifactMenuSeen));

            // Removing every artifact afterwards leaves the tab visible.
            ArtifactController.instance.ResetAll();
            Assert.True(tab.CheckFTEVisible());
        }

        [Fact]
        public void TrashAllConfirmedKeepsTheLockedAndEquippedAndAWidgetEquipsAndLocks()
        {
            // More than twenty, each with its widget.
            for (int i = 0; i < 23; i++)
                ArtifactController.instance.AddNewArtifact(ArtifactController.instance.GenerateNewArtifact(2));
            UIArtifactTab tab = ProgressionTests.MenuTab<UIArtifactTab>();
            UIArtifactWidget[] widgets = tab.artifactLayout.GetComponentsInChildren<UIArtifactWidget>();
            Assert.Equal(23, widgets.Length);
            // Equipping one artifact and locking another sets up the two kinds the trash keeps.
            widgets[0].OnEquipButton();
            Assert.Single(ArtifactController.instance.GetActiveArtifacts());
            Assert.True(widgets[0].equippedMarker.activeSelf);
            widgets[1].OnLockButton();
            Assert.True(widgets[1].lockedMarker.activeSelf);

            // Cancelling the confirmation changes nothing. Confirming deletes all but the equipped
            // and the locked, leaving 2 artifacts and 2 widgets.
            tab.WhenTrashAllButton();
            screens.GetActiveScreenComponent<UISimplePopup>().OnCancel();
            Assert.Equal(23, ArtifactController.instance.GetAllArtifacts().Count);
            tab.WhenTrashAllButton();
            screens.GetActiveScreenComponent<UISimplePopup>().OnOkay();
            Assert.Equal(2, ArtifactController.instance.GetAllArtifacts().Count);
            Assert.Equal(2, tab.artifactLayout.GetComponentsInChildren<UIArtifactWidget>().Length);
            ArtifactController.instance.ResetAll();
            ArtifactController.instance.RefreshAffectedStats(); // the equipped one's boosts go
        }

        [Fact]
        public void TheDailyRewardOpensOnlyOnceTheTutorialAllowsIt()
        {
            UISocialTab tab = ProgressionTests.MenuTab<UISocialTab>();
            // The popup count before the test, which each check compares against.
            int shown = ResourceManager.PopupViewController.ShownCount;

            // With FTE6_pickstore not done and no player ID, activating the tab hides the daily,
            // player ID and seasonal buttons.
            tab.SetActiveState(true);
            Assert.False(tab.DailyButton.activeSelf);
            Assert.False(tab.PlayerIDGameObjectParent.activeSelf);
            Assert.False(tab.SeasonalButton.activeSelf);

            // Pressing daily anyway shows one tutorial popup and leaves PlayerEquipMenu the active
            // screen.
            tab.DailyAction();
            Assert.Equal(shown + 1, ResourceManager.PopupViewController.ShownCount);
            Assert.Equal(ScriptLocalization.Get("UI_POPUP/TUT_NO_DAILY_TITLE"), ResourceManager.PopupViewController.CurrentPopup.title);
            Assert.Equal("PlayerEquipMenu", screens.GetActiveScreenName());

            TutorialController.MarkTutorialComplete(TutorialType.FTE6_pickstore);
            GameData.playfabID = "ABC123";
            // Deactivating and reactivating makes the tab read the tutorial state and player ID
            // again.
            tab.SetActiveState(false);
            tab.SetActiveState(true);
            Assert.True(tab.DailyButton.activeSelf);
            Assert.True(tab.PlayerIDGameObjectParent.activeSelf);
            Assert.Equal("ABC123", tab.PlayerIDFieldToSet.text);

            screens.Show("NewsScreen");
            // Now the press opens the daily rewards screen even from the news screen, and no popup
            // is added.
            tab.DailyAction();
            Assert.Equal(UIDailyRewards.PrefabScreenName, screens.GetActiveScreenName());
            Assert.Equal(shown + 1, ResourceManager.PopupViewController.ShownCount);
        }

        [Fact]
        public void TheSnowmonScreenOpensBlockSelectOnlyAfterItsTimerWithTenBadgesAndHintsOnEveryFifthFailedPress()
        {
            // Unload and StartMining give this test a fresh game, so the screen manager is fetched
            // again.
            Unload();
            StartMining();
            UIScreenManager host = UIScreenManager.Instance;
            GameData.snowmonVisitTimer = 0;
            // The screen shows index 126 of the block inventory out of 10: 4 shows as 4/10.
            GameData.activeBlockInventory[126] = 4;
            host.Show("UISnowmonBuildScreen");
            UISnowmonBuildScreen screen = host.GetActiveScreenComponent<UISnowmonBuildScreen>();
            Assert.Equal("4/10", screen.badgeCountText.text);
            int shown = ResourceManager.PopupViewController.ShownCount;

            // Failed presses 1 to 4 show nothing. The fifth shows a hint titled with
            // PapaKlawzBadge's name and its _DESC text.
            for (int i = 0; i < 4; i++)
                screen.OnButtonPress();
            Assert.Equal(shown, ResourceManager.PopupViewController.ShownCount);
            screen.OnButtonPress();
            Assert.Equal(shown + 1, ResourceManager.PopupViewController.ShownCount);
            FlybyPopup hint = ResourceManager.PopupViewController.CurrentPopup;
            Assert.Equal(Localizer.GetLocalString(BlockIndex.PapaKlawzBadge), hint.title);
            Assert.Equal(ScriptLocalization.Get(Localizer.GetTermKey(BlockIndex.PapaKlawzBadge) + "_DESC"), hint.body);

            // Ten badges before the timer: still refused.
            GameData.activeBlockInventory[126] = 10;
            GameData.snowmonVisitTimer = 60;
            screen.OnButtonPress();
            Assert.Equal("UISnowmonBuildScreen", host.GetActiveScreenName());

            GameData.snowmonVisitTimer = 0;
            // A leftover entry in snowmonBlockList shows that the successful press empties the
            // list before opening SnoMonBlockSelect.
            GameData.snowmonBlockList.Add(BlockIndex.PapaKlawzBadge);
            screen.OnButtonPress();
            Assert.Empty(GameData.snowmonBlockList);
            Assert.Equal("SnoMonBlockSelect", host.GetActiveScreenName());
        }

        [Fact]
        public void TheShareCaptionAndTheShareCallbackPopups()
        {
            // The record is incremented by the difference so that lifetime picks end at exactly
            // 12345, which the caption shows as 12.3 K.
            RecordsController.IncrementRecord(Record.LifetimePicks, 12345 - RecordsController.GetDoubleRecord(Record.LifetimePicks));

            string caption = SocialEvent.shareCaption();
            Assert.StartsWith("I have mined 12.3 K picks, equipped with the " + Localizer.GetLocalString(PickaxeController.ActivePickaxe) + "!", caption);

            // Facebook gets a thank-you popup. Twitter gets the platform popup, whose body has the
            // PLATFORM_KEY placeholder replaced by Twitter.
            SocialEvent.shareCallBackSuccess(SocialEvent.shareType.Facebook);
            UISimplePopup popup = screens.GetActiveScreenComponent<UISimplePopup>();
            Assert.Equal(ScriptLocalization.Get("UI_POPUP/SHARE_THANKS"), popup.bodyText.text);
            popup.OnOkay();

            SocialEvent.shareCallBackSuccess(SocialEvent.shareType.Twitter);
            popup = screens.GetActiveScreenComponent<UISimplePopup>();
            Assert.Equal(ScriptLocalization.Get("UI_POPUP/SHARE_PLATFORM_TITLE"), popup.titleText.text);
            Assert.Equal(ScriptLocalization.Get("UI_POPUP/SHARE_PLATFORM_BODY").Replace("{[" + Localizer.PLATFORM_KEY + "]}", "Twitter"), popup.bodyText.text);
        }

        [Fact]
        public void TheBuffDisplayShowsTheBuffInItsRarityColourAndCountsDown()
        {
            BuffDisplay display = Add<BuffDisplay>();
            GameObject go = display.gameObject;
            display.buffImage = Child<Image>(go, "Icon");
            display.sunburstBackgroundImage = Child<Image>(go, "Sunburst");
            display.buffName = Child<Localize>(go, "Name");
            display.buffRarityName = Child<Localize>(go, "RarityName");
            display.buffAmount = Child<TextMeshProUGUI>(go, "Amount");
            display.buffRarityText = Child<TextMeshProUGUI>(go, "RarityText");
            // The countdown object stays inactive until its display and text are wired, so they
            // are set when it enables. Before any buff its text is empty.
            GameObject countdownObject = new GameObject("Countdown");
            countdownObject.SetActive(false);
            BuffDisplayCountdown countdown = countdownObject.AddComponent<BuffDisplayCountdown>();
            countdown.buffDisplay = display;
            countdown.timerCountdownText = Child<TextMeshProUGUI>(countdownObject, "Timer");
            countdownObject.SetActive(true);
            Assert.Equal("", countdown.timerCountdownText.text);

            EventController.ACTIVE_SEASON = SpecialEvent.Buff;
            WeightedBuffStatusEffect luck = BuffEventControllerData.Instance.weightedStatusEffects[1];
            // Entry 1 is the luck buff, which the display colours with the Epic colour on both the
            // sunburst and the rarity text.
            BuffEventController.instance.SetBuffEffect(luck);

            Assert.Equal(ResourceManager.GetColorForRarity(Rarity.Epic), display.sunburstBackgroundImage.color);
            Assert.Equal(ResourceManager.GetColorForRarity(Rarity.Epic), display.buffRarityText.color);
            Assert.NotEqual(ResourceManager.GetColorForRarity(Rarity.Rare), display.buffRarityText.color);
            long left = BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive;
            // The countdown shows the remaining seconds in GUIUtil's minutes format. It is checked
            // again after 1.05 seconds, once the time has dropped.
            Assert.Equal(GUIUtil.SecondsToMinutesPrettyString((int)left), countdown.timerCountdownText.text);

            StandInPlayer.Advance(1.05f);
            Assert.Equal(GUIUtil.SecondsToMinutesPrettyString((int)BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive), countdown.timerCountdownText.text);
            Assert.True(BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive < left);

            // Ending the season clears the buff within the next 1.05 seconds and empties the
            // countdown.
            EventController.ACTIVE_SEASON = SpecialEvent.None;
            StandInPlayer.Advance(1.05f);
            Assert.Null(BuffEventController.currentBuffStatusEffect);
            Assert.Equal("", countdown.timerCountdownText.text);

            // A destroyed countdown hears no more of the buffs.
            Object.Destroy(countdownObject);
            // The tick completes the destroy before the new buff is set.
            StandInPlayer.Tick(0.01f);
            EventController.ACTIVE_SEASON = SpecialEvent.Buff;
            BuffEventController.instance.SetBuffEffect(luck);
            Assert.Equal("", countdown.timerCountdownText.text);
        }
    }
}
