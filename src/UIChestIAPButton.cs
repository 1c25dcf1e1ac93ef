/*
 * Drives a button for one premium chest size. It shows the chest's sprite, localized name and gem
 * cost, and refreshes when enabled and whenever game balance data is refreshed. Clicking opens the
 * chest popup for that size, unless a pickaxe power is active. GetCostForChest maps a size to its
 * cost field in GameBalance and is static, so it can be used without a button.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using M8;

public class UIChestIAPButton : MonoBehaviour {

    public ChestSize chestSize;

    public Image icon;
    public TextMeshProUGUI costText;
    public TextMeshProUGUI nameText;
    public I2.Loc.Localize nameLocalizer;

    private void OnEnable() {
        // Removing the handler before adding it keeps a single subscription across repeated
        // enables. The first refresh waits one frame through a coroutine.
        GameBalance.OnGameBalanceRefreshed -= UpdateView;
        GameBalance.OnGameBalanceRefreshed += UpdateView;
        StartCoroutine(CoroutineUtility.SimpleWaitFrame(UpdateView));
    }

    /// <summary>
    /// Each display element is optional and updated only when assigned.
    /// </summary>
    public void UpdateView() {

        var displayData = ChestController.instance.GetDisplayDataForSize(chestSize);
        if (null != icon) {
            icon.sprite = displayData.sprite;
        }

        if (null != costText) {
            costText.text = GetCostForChest(chestSize).ToString();
        }

        if(null != nameLocalizer) {
            // The term is built from the upper-cased size name; for example, gold_premium gives
            // "CHEST_OPEN/CHEST_GOLD_PREMIUM".
            nameLocalizer.SetTerm("CHEST_OPEN/CHEST_" + chestSize.ToString().ToUpper());
        }
    }

    public void OnIAPButton() {

        // While a pickaxe power is active, a notice popup is shown instead of the chest screen.
        if (PickaxePowerController.IsActive) {
            UISimplePopup.CreatePopup(
                "UI_POPUP/PICKAXE_POWER_ACTIVE_TITLE",
                "UI_POPUP/PICKAXE_POWER_ACTIVE_BODY"
            );
        } else {

            //show the chest screen 
            UIScreenManager.Instance.Show("ChestOpenPopup");

            // The screen is shown first, then its component is looked up to receive the size; if
            // none is found, the size is not set.
            var screen = UIScreenManager.Instance.GetScreenComponent<UIChestInfoPopup>();
            if(null != screen) {
                screen.SetIAPChestSize(chestSize);
            }
        }
    }

    /// <summary>
    /// Returns the cost cast to int, dropping any fraction, and 0 for any size not listed. The
    /// lucky, aquatic, garden, buff, scroll and nether-aquatic large chests all read
    /// HeartLargePremiumChestCost.
    /// </summary>
    public static int GetCostForChest(ChestSize chestSize) {

        int result = 0;

        //set costs per chest stuff
        switch (chestSize) {
            case ChestSize.pumpkin_premium:
                result = (int)GameBalance.gameBalance.PumpkinPremiumChestCost;
                break;
            case ChestSize.diamond_premium:
                result = (int)GameBalance.gameBalance.DiamondPremiumChestCost;
                break;
            case ChestSize.gold_premium:
                result = (int)GameBalance.gameBalance.GoldPremiumChestCost;
                break;
            case ChestSize.supermagical_premium:
                result = (int)GameBalance.gameBalance.SuperMagicalPremiumChestCost;
                break;
            case ChestSize.harvest_premium:
                result = (int)GameBalance.gameBalance.HarvestPremiumChestCost;
                break;
            case ChestSize.winter_premium:
                result = (int)GameBalance.gameBalance.WinterPremiumChestCost;
                break;
            case ChestSize.easterlarge:
                result = (int)GameBalance.gameBalance.EasterPremiumChestCost;
                break;
            case ChestSize.bossrush_premium:
                result = (int)GameBalance.gameBalance.BossRushPremiumChestCost;
                break;
            case ChestSize.mlparty_premium:
                result = (int)GameBalance.gameBalance.MLPartyPremiumChestCost;
                break;
            case ChestSize.heartlarge:
                result = (int)GameBalance.gameBalance.HeartLargePremiumChestCost;
                break;
            case ChestSize.luckylarge:
                result = (int)GameBalance.gameBalance.HeartLargePremiumChestCost;
                break;
            case ChestSize.aquaticlarge:
                result = (int)GameBalance.gameBalance.HeartLargePremiumChestCost;
                break;
            case ChestSize.gardenlarge:
                result = (int)GameBalance.gameBalance.HeartLargePremiumChestCost;
                break;
            case ChestSize.bufflarge:
                result = (int)GameBalance.gameBalance.HeartLargePremiumChestCost;
                break;
            case ChestSize.scrolllarge:
                result = (int)GameBalance.gameBalance.HeartLargePremiumChestCost;
                break;
            case ChestSize.netheraquaticlarge:
                result = (int)GameBalance.gameBalance.HeartLargePremiumChestCost;
                break;
            default:
                break;
        }

        return result;
    }
}
