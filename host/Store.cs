// The store screen and the screens and popups the game shows by name, as their assets hold them.
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static void BuildStoreAndNamedScreens()
    {
        BuildStoreScreen();
        BuildNamedScreens();
    }

    /// <summary>
    /// The store screen's prefab: its content root with the specials header, the free runic button and the
    /// premium chest buttons, and the offer button's prefab, which the screen makes once per live offer.
    /// </summary>
    static void BuildStoreScreen()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/UIStoreScreen");
        UIStoreScreen store = prefab.AddComponent<UIStoreScreen>();
        GameObject content = Part(prefab, "Content");
        store.contentRootRect = (RectTransform)content.transform;
        store.specialsHeader = Part(content, "Specials").AddComponent<UIRunicStoreHeader>();
        store.eventOfferPrefab = Resources.Load<GameObject>("UI/Store/UIRunicStoreEventOffer").AddComponent<UIRunicStoreEventOffer>();
        store.FreeRunicButton = Part(content, "FreeRunic").AddComponent<UIRunicStoreGift>();
        foreach (ChestSize size in new[] { ChestSize.gold_premium, ChestSize.diamond_premium, ChestSize.supermagical_premium })
        {
            UIChestIAPButton button = Part(content, "Chest_" + size).AddComponent<UIChestIAPButton>();
            button.chestSize = size;
            button.icon = Part(button.gameObject, "Icon").AddComponent<Image>();
            button.costText = Part(button.gameObject, "Cost").AddComponent<TextMeshProUGUI>();
            button.nameLocalizer = Part(button.gameObject, "Name").AddComponent<Localize>();
        }
    }

    /// <summary>The popups and screens shown by name, each with the parts its code reads.</summary>
    static void BuildNamedScreens()
    {
        // The promo code popup: its graphics (the code field and the submit button on theirs), the dots and the title.
        GameObject redeem = Resources.Load<GameObject>("UI/UIRedeemCodePopup");
        UIRedeemCodePopup code = redeem.AddComponent<UIRedeemCodePopup>();
        code.backgroundGraphic = Part(redeem, "Background").AddComponent<Image>();
        code.inputFieldGraphic = Part(redeem, "CodeInput").AddComponent<Image>();
        code.codeInput = code.inputFieldGraphic.gameObject.AddComponent<InputField>();
        code.cancelButtonGraphic = Part(redeem, "CancelButton").AddComponent<Image>();
        code.submitButtonGraphic = Part(redeem, "SubmitButton").AddComponent<Image>();
        code.submitButton = code.submitButtonGraphic.gameObject.AddComponent<Button>();
        code.enterCodeButtonGraphic = Part(redeem, "EnterCodeButton").AddComponent<Image>();
        code.dotsText = Part(redeem, "Dots").AddComponent<TextMeshProUGUI>();
        code.titleTextLoc = Part(redeem, "Title").AddComponent<Localize>();

        GameObject achieve = Resources.Load<GameObject>("UI/UIAchievePopup");
        achieve.AddComponent<UIAchievePopup>().bodyLocParams = Part(achieve, "Body").AddComponent<LocalizationParamsManager>();

        // The VIP screen: the loading and main views, the queued runic's bar, count and collect button, the expiry, the invite link's parts.
        GameObject vipPrefab = Resources.Load<GameObject>("UI/UIVIPScreen");
        UIVIPScreen vip = vipPrefab.AddComponent<UIVIPScreen>();
        vip.loadingGroup = Part(vipPrefab, "Loading").AddComponent<CanvasGroup>();
        vip.loadingText = Part(vip.loadingGroup.gameObject, "Text").AddComponent<TextMeshProUGUI>();
        vip.mainGroup = Part(vipPrefab, "Main").AddComponent<CanvasGroup>();
        vip.linkCopygroup = Part(vipPrefab, "LinkCopied").AddComponent<CanvasGroup>();
        vip.inputGroup = Part(vipPrefab, "Input").AddComponent<CanvasGroup>();
        vip.discordCodeInputField = vip.inputGroup.gameObject.AddComponent<InputField>();
        vip.discordCodeText = Part(vip.inputGroup.gameObject, "Text").AddComponent<Text>();
        vip.backgroundRT = (RectTransform)Part(vipPrefab, "Background").transform;
        vip.nextRunicText = Part(vipPrefab, "NextRunic").AddComponent<TextMeshProUGUI>();
        vip.runicCountText = Part(vipPrefab, "RunicCount").AddComponent<TextMeshProUGUI>();
        vip.eliteExpire = Part(vipPrefab, "Expire").AddComponent<Localize>();
        vip.eliteExpireParams = vip.eliteExpire.gameObject.AddComponent<LocalizationParamsManager>();
        vip.runicBarFillImage = Part(vipPrefab, "RunicBar").AddComponent<Image>();
        vip.collectRunicButton = Part(vipPrefab, "Collect").AddComponent<Button>();
        vip.notWorkingButton = Part(vipPrefab, "NotWorking").AddComponent<Button>();

        // The snowmon build screen: the timer, the return tip, the badge count, the ready and not-ready views and the hint.
        GameObject snow = Resources.Load<GameObject>("UI/UISnowmonBuildScreen");
        UISnowmonBuildScreen snowmon = snow.AddComponent<UISnowmonBuildScreen>();
        snowmon.timerText = Part(snow, "Timer").AddComponent<TextMeshProUGUI>();
        snowmon.timerLocParams = snowmon.timerText.gameObject.AddComponent<LocalizationParamsManager>();
        snowmon.returnTipText = Part(snow, "ReturnTip").AddComponent<TextMeshProUGUI>();
        snowmon.badgeCountText = Part(snow, "BadgeCount").AddComponent<TextMeshProUGUI>();
        snowmon.readyRoot = new[] { Part(snow, "Ready") };
        snowmon.notReadyRoot = new[] { Part(snow, "NotReady") };
        snowmon.loc = Part(snow, "Hint").AddComponent<Localize>();
        snowmon.hintTextTerms = new[] { "SNOWMON/HINT" };

        GameObject badge = Resources.Load<GameObject>("UI/SeasonalBadgeInfoPopup");
        UISeasonalBadgeInfoPopup badgeInfo = badge.AddComponent<UISeasonalBadgeInfoPopup>();
        badgeInfo.icon = Part(badge, "Icon").AddComponent<Image>();
        badgeInfo.eventName = Part(badge, "EventName").AddComponent<Localize>();
        badgeInfo.levelText = Part(badge, "Level").AddComponent<TextMeshProUGUI>();

        Resources.Load<GameObject>("UI/UIScreenAwardItem").AddComponent<PickCrafter.ItemSystem.UI.UIScreenAwardItem>();
        Resources.Load<GameObject>("UI/" + UIFestiveEggPopup.PrefabScreenName).AddComponent<UIFestiveEggPopup>();
        Resources.Load<GameObject>("UI/" + UIFriendInvitePickaxePopup.PrefabScreenName).AddComponent<UIFriendInvitePickaxePopup>();
        // The Easter bunny's end effect (its mob data entry) opens the egg popup when the bunny is tapped down.
        MobEndEffect<CreepBunnyMobItemRoll>(MobType.CreepBunny);
    }
}
