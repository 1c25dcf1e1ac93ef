/*
 * Sets up a social menu tab and routes its buttons to screens, popups, external pages and platform
 * overlays. Activation shows the daily button only when the tutorial allows normal chests and
 * shows the player ID row only when an ID exists. It then builds the seasonal row from the active
 * season. Most handlers return the screen manager to its root before opening their target, so the
 * target opens from the root rather than over this tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

public class UISocialTab : UISubcanvas
{
    public GameObject SeasonalButton;
    public GameObject DailyButton;

    public Image[] seasonalIcons;

    public Localize seasonalButtonLabel;

    public TextMeshProUGUI PlayerIDFieldToSet;
    public GameObject PlayerIDGameObjectParent;

    protected override void Activate()
    {
        base.Activate();
        // This is the same check DailyAction uses, so the button is hidden exactly when pressing
        // it would only show the tutorial notice.
        DailyButton.SetActive(TutorialController.ShouldOpenNormalChests());

        PlayerIDFieldToSet.text = GameData.playfabID;
        // The ID row stays hidden when the ID is null or empty.
        PlayerIDGameObjectParent.SetActive(!string.IsNullOrEmpty(GameData.playfabID));

        SetupSeasonalRow();
    }

    private void SetupSeasonalRow() {
        // With no active season the whole seasonal row is hidden. Otherwise the label term and
        // every icon sprite come from the active season.
        if (EventController.ACTIVE_SEASON != Season.None) {
            seasonalButtonLabel.SetTerm(Localizer.GetTermKey(EventController.ACTIVE_SEASON));

            for (int i = 0; i < seasonalIcons.Length; i++) {
                seasonalIcons[i].sprite = EventController.ActiveSeasonImage;
            }

            SeasonalButton.SetActive(true);
        } else {
            SeasonalButton.SetActive(false);
        }
    }

    public void AchievementAction()
    {

        // This handler and LeaderboardAction open the overlay first and return to root afterward,
        // which is the reverse of the other handlers.
        SteamWrapper.Instance.OpenAchievements();
        UIScreenManager.Instance.BackToRoot();
    }

    public void LeaderboardAction()
    {

        SteamWrapper.Instance.OpenStats();
        UIScreenManager.Instance.BackToRoot();
    }

    public void ShareAction()
    {
        UIScreenManager.Instance.BackToRoot();
        SocialEvent.Share();
    }

    public void InviteAction()
    {
        UIScreenManager.Instance.BackToRoot();
        SocialInvitesController.ShowFriendInvite();
    }

    public void NewsAction()
    {
        UIScreenManager.Instance.BackToRoot();
        UIScreenManager.Instance.Show("NewsScreen");
    }

    public void InboxAction()
    {
        UIScreenManager.Instance.BackToRoot();
        UIScreenManager.Instance.Show("InboxScreen");
    }

    public void AboutAction()
    {
        UIScreenManager.Instance.BackToRoot();
        UIScreenManager.Instance.Show("AboutScreen");
    }

    public void EventBadgeAction()
    {
        UIScreenManager.Instance.BackToRoot();
        UIScreenManager.Instance.Show("SeasonalBadgePopup");
    }

    public void FAQAction()
    {

        // GotoFAQSite is passed as one callback and null as the other, so the external page opens
        // only through the popup, never directly.
        UISimplePopup.CreatePopup_TwoButton("UI_POPUP/EXTERNAL_FAQ_TITLE", 
                                            "UI_POPUP/EXTERNAL_FAQ_BODY", 
                                            false, GotoFAQSite, null);
    }

    public void DiscordLinkAction()
    {
        UIScreenManager.Instance.BackToRoot();
        UIScreenManager.Instance.Show("DiscordLinkPopup");
    }

    void GotoFAQSite()
    {
        URLController.OpenURL("https://helpdesk.example/support/solutions/17000048074");
    }

    public void DailyAction() {
        // Until the tutorial allows normal chests, a localized flyby explains why, and the tab
        // stays open.
        if (!TutorialController.ShouldOpenNormalChests())
        {
            ResourceManager.PopupViewController.ShowPopup(new FlybyPopup(
                ScriptLocalization.Get("UI_POPUP/TUT_NO_DAILY_TITLE"),
                ScriptLocalization.Get("UI_POPUP/TUT_NO_DAILY_CONTENT"))
            );
        }
        else
        {
            UIScreenManager.Instance.BackToRoot();
            UIDailyRewards.ShowDailyReward();
        }
    }

    public void SeasonalAction() {
        UIScreenManager.Instance.BackToRoot();
        
        EventController.ShowCurrentEventPopup();
    }
    
    public void DoggoAction() {
        // Logs a call-to-action event tagged with content and menu type before opening the link.
        // Unlike most handlers, it does not return to root.
        AnalyticsEvent cta = AnalyticsEvent.CTAEvent;

        Dictionary<string, object> evCTAOptions = new Dictionary<string, object>();
        evCTAOptions.Add("content",   "Doggo");
        evCTAOptions.Add("type",      "social-menu");

        Analytics.LogEvent(cta, evCTAOptions);
        
        URLController.OpenURL(SocialInvitesController.DoggoURL);
    }
}
