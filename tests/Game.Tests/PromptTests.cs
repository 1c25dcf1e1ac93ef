/*
 * Tests the call-to-action prompts and the promo-code popup by driving a live scene and advancing
 * simulated time between steps. The constructor puts back the static state these tests read, so
 * each test starts with no saved prompt data, only the first biome unlocked, no chests opened and
 * no unclaimed items. Each prompt test unlocks biomes and sets the chests-opened record to meet a
 * prompt's gate, then advances time until the prompt check has run. The code tests open the redeem
 * popup through SubmitCode and read its status text and the active screen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Call-to-action prompts and promo codes.</summary>
    public class PromptTests : SceneTest
    {
        public PromptTests()
        {
            // Static state outlives a single test in the same process, so every value a prompt or
            // code test depends on is set back here before the scene starts.
            PlayFab.StandIn.Restart();
            GameData.playfabID = "";
            // Stopping CTATIMER keeps a prompt check left scheduled by an earlier test from firing
            // during this one.
            TimerController.Stop("CTATIMER");
            UICTAController.saveDataListCTA = new List<UICTAController.ConditionalCTAData>();
            // Only index 0 stays true, so every test must unlock Desert or Snow itself to pass a
            // prompt's biome gate.
            for (int i = 0; i < GameData.biomesUnlocked.Length; i++)
                GameData.biomesUnlocked[i] = i == 0;
            RecordsController.SetRecord(Record.ChestsOpened, 0);
            InventoryController.UnclaimedItems.Clear();
        }

        [Fact]
        public void TheTimerSpawnsAPromptWhoseGatePassesAndConfirmingCompletesIt()
        {
            StartMining();
            UIScreenManager manager = UIScreenManager.Instance;
            UICTAController controller = UICTAController.Instance;
            // Desert unlocked plus 15 chests opened is the state under which the test expects
            // SocialTwitter, and no other prompt, to be offered.
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            RecordsController.SetRecord(Record.ChestsOpened, 15);
            int runic = RunicDust.GetCount();

            // Sixteen seconds is enough for the first prompt check to run; the test then expects a
            // single line keyed by SocialTwitter and the button background switched on.
            StandInPlayer.Advance(16f);
            Assert.Equal(new[] { ConditionalCTA.SocialTwitter }, new List<ConditionalCTA>(controller.CTALines.Keys).ToArray());
            Assert.True(controller.ButtonBackground.enabled);

            UICTALine line = controller.CTALines[ConditionalCTA.SocialTwitter];
            // Clicking a line opens a UISimplePopup; its cyan okay button is part of what the test
            // checks.
            line.CTAClick();
            var popup = manager.GetActiveScreenComponent<UISimplePopup>();
            Assert.Equal(Color.cyan, popup.OkayButtonImage.color);
            popup.OnOkay();
            // The short advance lets the confirmation take effect before the reward and the
            // cleanup are checked.
            StandInPlayer.Advance(0.1f);

            Assert.True(UICTAController.CTAData[ConditionalCTA.SocialTwitter].completed);
            Assert.Equal(runic + GameBalance.gameBalance.CTARunicRewards[ConditionalCTA.SocialTwitter], RunicDust.GetCount());
            Assert.Empty(controller.CTALines);
            Assert.False(controller.ButtonBackground.enabled);
            // A destroyed Unity object converts to false, so this shows the line's object was
            // destroyed and not just removed from CTALines.
            Assert.False(line);

            // A completed prompt is not offered again, and confirming twice pays once.
            UICTAController.MarkCTAComplete(ConditionalCTA.SocialTwitter);
            // The second MarkCTAComplete leaves the count unchanged, so the reward is paid once
            // per prompt.
            Assert.Equal(runic + GameBalance.gameBalance.CTARunicRewards[ConditionalCTA.SocialTwitter], RunicDust.GetCount());
            StandInPlayer.Advance(61f);
            Assert.Empty(controller.CTALines);
        }

        [Fact]
        public void NotNowSuspendsThePromptAndTheStateIsSavedAndLoaded()
        {
            StartMining();
            UIScreenManager manager = UIScreenManager.Instance;
            UICTAController controller = UICTAController.Instance;
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            GameData.biomesUnlocked[(int)Biomes.Snow] = true;
            RecordsController.SetRecord(Record.ChestsOpened, 30);
            // Twitter is marked done in advance, so with Desert, Snow and 30 chests the prompt the
            // test picks is SocialInstagram.
            UICTAController.CTAData[ConditionalCTA.SocialTwitter].completed = true;

            StandInPlayer.Advance(16f);
            UICTALine line = controller.CTALines[ConditionalCTA.SocialInstagram];
            line.CTAClick();
            // OnCancel is the popup's "not now" choice, which should snooze the prompt and not
            // complete it.
            manager.GetActiveScreenComponent<UISimplePopup>().OnCancel();
            StandInPlayer.Advance(0.1f);

            UICTAController.ConditionalCTAData data = UICTAController.CTAData[ConditionalCTA.SocialInstagram];
            Assert.True(data.snoozing);
            Assert.False(data.completed);
            // The first snooze moves the snooze map index from its start to 1.
            Assert.Equal(1, data.currentSnoozeMapIndex);
            Assert.Empty(controller.CTALines);
            // Suspended for its days: the next checks today do not bring it back.
            StandInPlayer.Advance(61f);
            Assert.Empty(controller.CTALines);

            // Serialize, then hash, then reset, then deserialize: the reset proves Deserialize is
            // what brings the completed flag back, and the equal hashes show the reloaded data
            // serializes to the same content.
            List<UICTAController.ConditionalCTAData> saved = UICTAController.Serialize();
            string hash = UICTAController.GetHashString(saved);
            controller.ResetData();
            Assert.False(UICTAController.CTAData[ConditionalCTA.SocialTwitter].completed);
            UICTAController.Deserialize(saved);
            Assert.True(UICTAController.CTAData[ConditionalCTA.SocialTwitter].completed);
            Assert.True(UICTAController.CTAData[ConditionalCTA.SocialInstagram].snoozing);
            Assert.Equal(hash, UICTAController.GetHashString(UICTAController.Serialize()));
        }

        /// <summary>The host's promo code popup shown, the code entered and sent.</summary>
        static UIRedeemCodePopup SubmitCode(string code)
        {
            UIScreenManager.Instance.Show("UIRedeemCodePopup");
            var popup = UIScreenManager.Instance.GetActiveScreenComponent<UIRedeemCodePopup>();
            // EnterCodeAction runs before the text is set, matching the order a player follows:
            // open the input, type, submit.
            popup.EnterCodeAction();
            popup.codeInput.text = code;
            popup.SubmitCodeAction();
            return popup;
        }

        [Fact]
        public void AnEmptyCodeIsRefusedAndAnUnknownCodeFailsAndClosesBackToRoot()
        {
            StartMining();
            StandInPlayer.Advance(1f);
            var popup = SubmitCode("");
            StandInPlayer.Advance(0.5f);
            // With an empty code the status dots never appear and the popup stays open, so nothing
            // was sent.
            Assert.False(popup.dotsText.gameObject.activeSelf);
            Assert.Equal("UIRedeemCodePopup", UIScreenManager.Instance.GetActiveScreenName());

            popup = SubmitCode("NOSUCHCODE");
            // For a non-empty code the dots show at once, while the request is still outstanding.
            Assert.True(popup.dotsText.gameObject.activeSelf);
            StandInPlayer.Advance(0.5f);
            // Half a second later the failure text is shown, the screen has already gone back to
            // the root, and no items were granted.
            Assert.Equal("X_X", popup.dotsText.text);
            Assert.Equal(UIScreenManager.RootScreenName, UIScreenManager.Instance.GetActiveScreenName());
            Assert.Empty(InventoryController.UnclaimedItems);
        }

        [Fact]
        public void ACodeTheServerKnowsRedeemsOnceAndReturnsToRoot()
        {
            // The coupon is registered before StartMining, so the server knows the code before the
            // popup sends it.
            PlayFab.StandIn.AddCoupon("SPRING24", "chest_large");
            StartMining();
            StandInPlayer.Advance(1f);
            var manager = UIScreenManager.Instance;
            var popup = SubmitCode("SPRING24");
            StandInPlayer.Advance(0.5f);
            Assert.Equal("UI_POPUP/NET_STATUS_SUCCESS", popup.dotsText.text);
            // A successful redeem puts one chest_large among the unclaimed items; the popup stays
            // up showing success for a time before returning to the root.
            Assert.Equal(1, InventoryController.UnclaimedItems["chest_large"]);
            Assert.Equal("UIRedeemCodePopup", manager.GetActiveScreenName());
            StandInPlayer.Advance(2.25f);
            Assert.Equal(UIScreenManager.RootScreenName, manager.GetActiveScreenName());

            // The code is used up.
            bool? again = null;
            // Redeeming the same code straight through AMPCodes, without the popup, must report
            // false to the callback because the coupon was used above.
            AMPCodes.RedeemCode("SPRING24", ok => again = ok, null);
            StandInPlayer.Advance(0.2f);
            Assert.False(again);
        }
    }
}
