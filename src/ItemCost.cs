/*
 * Represents a price in one block currency. With the store discount option, the price is
 * recomputed from StatController's StoreDiscount stat now and whenever StoreDiscountUpdated fires.
 * AttemptPurchase spends cost, either through the dedicated currency classes or by removing blocks
 * from inventory.
 */
using System;
using UnityEngine;

public class ItemCost
{
    public BlockIndex currencyBlock;
    /// <summary>
    /// The undiscounted price. cost is what AttemptPurchase charges.
    /// </summary>
    public int baseCost;
    public int cost;
    /// <summary>
    /// Stored here but not read by this class.
    /// </summary>
    public bool useScaledCurve;
    /// <summary>
    /// Kept so the finalizer can remove the same delegate it added.
    /// </summary>
    private Action discountHandler;

    public ItemCost() { }
    public ItemCost(BlockIndex block, int newCost, bool useStoreDiscount = false, bool scaledCurve = true)
    {
        currencyBlock = block;
        useScaledCurve = scaledCurve;

        if (useStoreDiscount)
        {
            SetupCostWithDiscount(newCost);
            return;
        }
        cost = baseCost = newCost;
    }
    /// <summary>
    /// The discount subscription is undone only here; the static event holds this object only
    /// weakly, so a cost no one keeps is collected and this runs.
    /// </summary>
    ~ItemCost()
    {
        StatController.StoreDiscountUpdated -= discountHandler;
    }

    /// <summary>
    /// Runic, EnderPearl and ArtifactDust return their own Spend results. Other blocks are checked
    /// against inventory, removed on success, and play the insufficient-funds sound on failure.
    /// </summary>
    public bool AttemptPurchase()
    {
        switch (currencyBlock)
        {
            case BlockIndex.Runic:
                return RunicDust.Spend(cost, "itemcost");
            case BlockIndex.EnderPearl:
                return EnderPearls.Spend(cost, "itemcost");
            case BlockIndex.ArtifactDust:
                return ArtifactDust.Spend(cost);
            default: break;
        }

        if ((int)(GameData.activeBlockInventory[(int)currencyBlock] ) >= cost)
        {
            GameData.RemoveBlockFromInventory(currencyBlock, cost);
            return true;
        }
        AudioManager.Play(ResourceManager.AudioLabel.InsufficientFunds);
        return false;
    }

    public void SetCostNoDiscount(int newCost)
    {
        cost = baseCost = newCost;
    }

    /// <summary>
    /// The handler captures a weak reference rather than this, so the static event does not keep
    /// the cost alive.
    /// </summary>
    public void SetupCostWithDiscount(int newCost)
    {
        baseCost = newCost;
        UpdateCostWithDiscount();
        WeakReference<ItemCost> self = new WeakReference<ItemCost>(this);
        discountHandler = () => { ItemCost kept; if (self.TryGetTarget(out kept)) kept.UpdateCostWithDiscount(); };
        StatController.StoreDiscountUpdated += discountHandler;
    }

    void UpdateCostWithDiscount()
    {
        if (StatController.CalculatedStats[Stat.StoreDiscount] > 0)
        {
            // A 15% discount on 200 removes floor(30) and gives 170. A 10% discount on 7 removes
            // floor(0.7) = 0 and leaves 7.
            cost = baseCost - Math.Max(0, Mathf.FloorToInt((StatController.CalculatedStats[Stat.StoreDiscount] / 100f) * baseCost));
            return;
        }
        cost = baseCost;
    }
}
