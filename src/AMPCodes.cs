using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Promo codes. The game handles no special code itself; every code is sent to the game's server
/// to redeem, and the items it grants wait to be claimed.
/// </summary>
public static class AMPCodes
{
    /// <summary>The codes the game handles on the device; it has none, so no code matches.</summary>
    private static readonly Dictionary<string, Action> SpecialCodes = new Dictionary<string, Action>();

    /// <summary>Runs a special code's action and returns true; false for any other code.</summary>
    public static bool SpecialCodeCheck(string code)
    {
        string key = (code ?? "").Trim().ToLowerInvariant();
        Action action;
        if (!SpecialCodes.TryGetValue(key, out action))
        {
            return false;
        }
        action();
        if (!GameData.SpecialAMPCodesRedeemed.Contains(key))
        {
            GameData.SpecialAMPCodesRedeemed.Add(key);
        }
        return true;
    }

    /// <summary>
    /// Asks the server to redeem the code. A code it knows grants its items and gives
    /// onResult(true); a code it does not know (or no answer) gives onResult(false) and then
    /// onFail.
    /// </summary>
    public static void RedeemCode(string code, Action<bool> onResult, Action onFail)
    {
        PlayFabClientAPI.RedeemCoupon(new RedeemCouponRequest { CouponCode = (code ?? "").Trim() }, delegate(RedeemCouponResult result)
        {
            if (result.GrantedItems != null)
            {
                foreach (ItemInstance item in result.GrantedItems)
                {
                    InventoryController.AddUnclaimedItem(item.ItemId, 1);
                }
            }
            onResult(true);
        }, delegate(PlayFabError error)
        {
            Analytics.LogPFError("RedeemCoupon", error);
            onResult(false);
            if (onFail != null)
            {
                onFail();
            }
        });
    }
}
