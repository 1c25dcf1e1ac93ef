/*
 * Drives one call-to-action row in a list of prompts. SetupLine copies a ConditionalCTADefinition
 * into the row: its type, icon, spinner flag and popup text keys. It must run before any click,
 * because CTAClick and CTAAction read only that copied state. A click either goes straight to
 * CTAAction or opens a confirmation popup whose two buttons lead to CTAAction or DismissAction.
 * CTAAction reports completion to UICTAController and runs the type-specific action, such as
 * opening a link or a screen. Both paths end in CleanupAndDestroy, which unregisters the row and
 * destroys its GameObject unless the type is MeatloafGiveaway.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

public class UICTALine : MonoBehaviour {

    /// <summary>
    /// Tab index selected in the tabbed window that ToggleSettings opens on the email-link path.
    /// </summary>
    private const int TAB_INDEX_SETTINGS = 2;

    /// <summary>
    /// Selects the branch in CTAClick, CTAAction and CleanupAndDestroy, and is the key passed to
    /// UICTAController when suspending, completing or unregistering.
    /// </summary>
    public ConditionalCTA ctaType;
    public UICTAController.ConditionalCTADefinition ctaDef;

    public Image icon;

    public GameObject runicSpinRoot;

    /// <summary>
    /// The spinner starts hidden. SetupLine can only switch it on, so only definitions with
    /// useCornerRunicSpinner show it.
    /// </summary>
    private void Awake() {

        runicSpinRoot.SetActive(false);
    }

    public void SetupLine(UICTAController.ConditionalCTADefinition cDef) {

        ctaType = cDef.ctaType;
        ctaDef = cDef;

        icon.sprite = cDef.icon;

        if (cDef.useCornerRunicSpinner) {
            runicSpinRoot.SetActive(true);
        }

        popTitleKey = cDef.popupTitleKey;
        popBodyKey = cDef.popupBodyKey;
        popButtonKey = cDef.popupButtonKey;
        m_doShowIcon = cDef.showIconInPopup;
    }

    /// <summary>
    /// Localization keys copied by SetupLine and handed to the two-button confirmation popup.
    /// </summary>
    public string popTitleKey;
    public string popBodyKey;
    public string popButtonKey;
    /// <summary>
    /// When true, the popup shows this row's icon sprite; otherwise it gets null.
    /// </summary>
    private bool m_doShowIcon;

    public void CTAClick() {

        // The pickaxe invite prompt gets only CTAAction as its callback, so declining it neither
        // suspends nor removes the row.
        if (ctaType == ConditionalCTA.InviteFriendsPickaxe) {
            UIFriendInvitePickaxePopup.ShowPrompt(CTAAction); 
            return;
        }

        // Special offers skip the confirmation popup and act at once.
        if (ctaType == ConditionalCTA.SpecialOfferNew) {
            CTAAction();
            return;
        }

        // Accepting runs CTAAction and "not now" runs DismissAction, so each confirmed click ends
        // in exactly one of them.
        UISimplePopup.CreatePopup_TwoButton(popTitleKey,
                                            popBodyKey,
                                            false,
                                            CTAAction,
                                            DismissAction,
                                            popButtonKey,
                                            "UI_POPUP/RESPONSE_NOTNOW",
                                            true,
                                            false,
                                            string.Empty,
                                            string.Empty,
                                            m_doShowIcon ? icon.sprite : null);
        
        // Finds the popup just created and tints its accept button; if no UISimplePopup is active,
        // nothing is tinted.
        var popup = UIScreenManager.Instance.GetActiveScreenComponent<UISimplePopup>();
        if (popup) {
            popup.OkayButtonImage.color = Color.cyan;
        }
    }

    /// <summary>
    /// Suspends the CTA in the controller before removing the row, so the controller records the
    /// dismissal.
    /// </summary>
    private void DismissAction() {
        UICTAController.SuspendCTA(ctaType);
        CleanupAndDestroy();
    }

    public void CTAAction() {
        // Returns before MarkCTAComplete and before CleanupAndDestroy, so this CTA is never marked
        // complete here and its row stays clickable.
        if (ctaType == ConditionalCTA.MeatloafGiveaway) {
            URLController.OpenURL(SocialInvitesController.MeatloafGiveawayURL);
            return;
        }

        // Until an email is linked, this path goes to the root screen, then settings, then the
        // settings tab, then the login screen. BackToRoot comes first so the tabbed settings
        // window is the active screen when it is looked up. The early return skips completion and
        // removal, so the prompt remains until linking succeeds.
        if (ctaType == ConditionalCTA.EmailLink && !GameData.accountLinkedEmail) {

            //2018.03.10 - prioritize the email account binding

            UIScreenManager.Instance.BackToRoot();
            UIHUDController.Instance.ToggleSettings();

            var tabScreen = UIScreenManager.Instance.GetActiveScreenComponent<UITabbedWindow>();
            if (tabScreen) {
                tabScreen.ShowTabIndex(TAB_INDEX_SETTINGS);
            }

            UIScreenManager.Instance.Show("UILoginScreen");


            return;
        }

        // The value passed to MarkCTAComplete is 2 for every type except InviteFriend, which
        // passes 10.
        float clickerTime = 2f;
        if (ctaType == ConditionalCTA.InviteFriend) {
            clickerTime = 10f;
        }

        // Completion is recorded before the type-specific action below is launched.
        UICTAController.MarkCTAComplete(ctaType, clickerTime);

        switch (ctaType) {
            
            case ConditionalCTA.InviteFriend:
                //run facebook invite
                SocialInvitesController.ShowFriendInvite();
                break;

            case ConditionalCTA.SocialTwitter:
                URLController.OpenURL(SocialInvitesController.TwitterURL);
                break;

            case ConditionalCTA.SocialInstagram:
                URLController.OpenURL(SocialInvitesController.InstagramURL);
                break;

            case ConditionalCTA.SocialFacebook:
                URLController.OpenURL(SocialInvitesController.FacebookURL);
                break;

            case ConditionalCTA.SocialDiscord:
                URLController.OpenURL(SocialInvitesController.DiscordURL);
                break;
            
            case ConditionalCTA.SocialReddit:
                URLController.OpenURL(SocialInvitesController.RedditURL);
                break;

            // Opens the store from the root. During an active season with a payload, its unique ID
            // is added to CTAEventIdsSeen once; the Contains check keeps repeat clicks from adding
            // duplicates.
            case ConditionalCTA.SpecialOfferNew:
                UIScreenManager.Instance.CheckBackToRoot();
                UIScreenManager.Instance.Show("UIStoreScreen");

                if (EventController.ACTIVE_SEASON != EventController.EventEnum.None && EventController.ActiveSeasonPayload != null) {
                    var eventPackID = EventController.ActiveSeasonPayload.GetUniqueID();
                    if (!GameData.CTAEventIdsSeen.Contains(eventPackID)) {
                        GameData.CTAEventIdsSeen.Add(eventPackID);
                    }
                }

                break;

            // Each of these branches logs a CTAEvent tagged with its own content name, then opens
            // the matching page.
            case ConditionalCTA.SocialDoggo:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "Doggo" },
                    { "type", "cta"},
                });

                URLController.OpenURL(SocialInvitesController.DoggoURL);
                break;
            case ConditionalCTA.SocialCoffeeCraze:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "Coffee" },
                    { "type", "cta"},
                });

                URLController.OpenURL(SocialInvitesController.CoffeeCrazeURL);

                break;
            // The pickaxe is unlocked and animated before the page opens, so the unlock happens
            // even though the app is left for the browser.
            case ConditionalCTA.SocialMergeCrafter:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "MergeCrafter" },
                    { "type", "cta"},
                });

                //[2017.10.02] leaving in the pickaxe unlock because people who click may be confused by the page redirect after and think the pickaxe is not unlocked
                PickaxeController.UnlockPickaxe(Pickaxe.MergeCrafter, true);
                GameData.PickaxeSpinInAnimation(Pickaxe.MergeCrafter);

                URLController.OpenURL(SocialInvitesController.MergeCrafterURL);

                break;

            case ConditionalCTA.SocialMergeCrafterPreReg:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "MergeCrafterPreReg" },
                    { "type", "cta"},
                });

                URLController.OpenURL(SocialInvitesController.MergeCrafterURL);

                break;
            // The wishlist and Steam review entries open the same Steam URL and differ only in the
            // analytics content tag.
            case ConditionalCTA.SocialMergeCrafterWishlist:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "MergeCrafterWishList" },
                    { "type", "cta"},
                });

                URLController.OpenURL(SocialInvitesController.MergeCrafterSteamURL);

                break;
            case ConditionalCTA.SocialMergeCrafterSteamReview:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "MergeCrafterSteamReview" },
                    { "type", "cta"},
                });

                URLController.OpenURL(SocialInvitesController.MergeCrafterSteamURL);

                break;
            case ConditionalCTA.SocialNimrodsWishlist:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "NimrodsSteamWishlist" },
                    { "type", "cta"},
                });

                URLController.OpenURL(SocialInvitesController.NimrodsSteamURL);

                break;
            case ConditionalCTA.MeatloafGiveaway:
                Analytics.LogEvent(AnalyticsEvent.CTAEvent, new Dictionary<string, object>() {
                    { "content", "MeatloafGiveaway" },
                    { "type", "cta"},
                });

                URLController.OpenURL(SocialInvitesController.MeatloafGiveawayURL);
                break;
            
        }

        // Runs for every type that reaches the switch, including types with no case.
        CleanupAndDestroy();
    }

    /// <summary>
    /// Unregisters the row from UICTAController and destroys it. A MeatloafGiveaway row is left
    /// registered and alive, whether it is dismissed or acted on.
    /// </summary>
    void CleanupAndDestroy() {
        if(ctaType != ConditionalCTA.MeatloafGiveaway) {
            UICTAController.RemoveCTALineRef(ctaType);
            Destroy(gameObject);
        }
    }
}
