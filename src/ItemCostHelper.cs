/*
 * Shows what an item costs in one block currency, on a UI text, a world-space text or both, and
 * handles buying it. UpdateBlockCost builds the label and colour from the player's current count.
 * It runs on enable, when a setter changes the cost, after a purchase, and whenever GameData
 * raises BlockAddedEvent. A buy starts at OnButtonAttemptPurchase. For Runic with enough dust it
 * first opens a confirmation modal that calls back into AttemptPurchase; otherwise it goes there
 * directly. AttemptPurchase spends through GameData, optionally grants blockAwardAmount of
 * blockIndexAward, and raises the success or fail event.
 */
using UnityEngine;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemCostHelper : MonoBehaviour
{
    public BlockIndex blockIndexCost;
    public BlockIndex blockIndexAward;
    public ObscuredInt blockCost;
    public ObscuredInt blockAwardAmount;
    public TextMeshProUGUI blockCostText;
    public TextMeshPro blockCostTextWorld;
    /// <summary>
    /// When set, colorAffordable replaces white as the colour of an affordable cost.
    /// </summary>
    public bool ShouldUseColorWhenAffordable;
    public Color colorAffordable;

    public UnityEvents.I OnSuccessPurchase;
    public UnityEngine.Events.UnityEvent OnFailAttemptPurchase;
    public string ItemTerm;
    /// <summary>
    /// Only when this is true does a successful purchase grant blockAwardAmount of blockIndexAward.
    /// </summary>
    public bool ShouldAwardBlock = false;
    /// <summary>
    /// Chooses between "owned/cost" and the bare cost when the player cannot afford the item.
    /// </summary>
    public bool ShouldShowSingleRedTextOnly = false;
    /// <summary>
    /// While true, the label shows the localized max text and every purchase attempt fails without
    /// spending.
    /// </summary>
    public bool isCurrentlyMaxed;

    void OnEnable()
    {
        UpdateBlockCost();
        // Removing before adding keeps one subscription even though OnEnable runs on every enable.
        // Nothing unsubscribes on disable, so the handler stays attached until OnDestroy.
        GameData.BlockAddedEvent -= blockAddedEvent;
        GameData.BlockAddedEvent += blockAddedEvent;
    }

    private void OnDestroy()
    {
        GameData.BlockAddedEvent -= blockAddedEvent;
    }

    /// <summary>
    /// The block type and quantity are ignored, so adding any block refreshes the label.
    /// </summary>
    private void blockAddedEvent(BlockIndex blockIndex, int quantity)
    {
        UpdateBlockCost();

    }

    public void SetBlock(BlockIndex blockIndexToSet, int cost)
    {
        blockIndexCost = blockIndexToSet;
        blockCost = cost;
        UpdateBlockCost();
    }

    public void SetBlockCost(int cost)
    {
        blockCost = cost;
        UpdateBlockCost();
    }

    public void UpdateBlockCost()
    {
        // The inventory is indexed by the enum's integer value. Runic overrides this count with
        // RunicDust.GetCount().
        int amountOfBlocks = (int)GameData.activeBlockInventory[(int)blockIndexCost];
        if(blockIndexCost == BlockIndex.Runic)
        {
            amountOfBlocks = RunicDust.GetCount();
        }
        string costString = "";
        // Costs above 9999 go through GUIUtil.SuffixifyFloat. 9999 prints as-is, while 10000 is
        // suffix-formatted.
        string blockCostString = (int)blockCost > 9999 ? GUIUtil.SuffixifyFloat(blockCost) : blockCost.ToString();
        // Example: owning 40 with a cost of 100 gives "40/100", or just "100" when
        // ShouldShowSingleRedTextOnly is set. Owning 100 or more gives "100".
        if (amountOfBlocks >= blockCost)
        {
            costString = blockCostString;
        }
        else if(!ShouldShowSingleRedTextOnly) // show red color text if we dont have enough (UI_Belt Screen purchase)
        {
            costString = amountOfBlocks.ToString() + "/" + blockCostString;
        }
        else // only show cost in red without owned blocks (UIBeltUpgradeItem)
        {
            costString = blockCostString;
        }

        if (this.blockCostText)
        {
            // Base colour: white when affordable, red otherwise. The checks below can replace it.
            this.blockCostText.color = amountOfBlocks >= blockCost ? Color.white : Color.red;
        }
        if (this.blockCostTextWorld)
        {
            this.blockCostTextWorld.color = amountOfBlocks >= blockCost ? Color.white : Color.red;
        }

        // Applied after the white/red choice, so it wins for affordable items.
        if (ShouldUseColorWhenAffordable && amountOfBlocks >= blockCost)
        {
            if (this.blockCostText)
            {
                this.blockCostText.color = colorAffordable;
            }
            if (this.blockCostTextWorld)
            {
                this.blockCostTextWorld.color = colorAffordable;
            }
        }

        // Free Item Override
        if (blockCost == 0)
        {
            // A cost of 0 turns both texts green, overriding the colours set above.
            if(this.blockCostText)
            {
                this.blockCostText.color = Color.green;
            }
            if (this.blockCostTextWorld)
            {
                this.blockCostTextWorld.color = Color.green;
            }
            // The free label replaces whatever cost string was built above.
            costString = I2.Loc.ScriptLocalization.Get("SEASONAL_HEART_EVENT/TEAM_SELECT_FREE");
        }

        // Ignore everything if item is Maxed
        if (isCurrentlyMaxed)
        {
            // Runs last, so maxed beats the free label. Only the UI text turns red; the world text
            // keeps its earlier colour.
            costString = I2.Loc.ScriptLocalization.Get("UI_POPUP/ADBOOST_MULT_MAX");
            if (this.blockCostText)
            {
                this.blockCostText.color = Color.red;
            }
        }

        // Text is assigned only here, so the final override above decides what is shown.
        if (this.blockCostText)
        {
            this.blockCostText.text = costString;
        }
        if (this.blockCostTextWorld)
        {
            this.blockCostTextWorld.text = costString;
        }
    }

    public void OnButtonAttemptPurchase()
    {
        // The confirmation modal appears only for Runic, with enough dust and a cost above 0. A
        // free Runic item or one the player can't afford goes straight to AttemptPurchase.
        if(this.blockIndexCost == BlockIndex.Runic && RunicDust.GetCount() >= this.blockCost && (int)this.blockCost > 0)
        {
            UISpendRunicPopup.CreateModal("UI_POPUP/SPENDRUNIC_GENERIC_TITLE", "UI_POPUP/SPENDRUNIC_GENERIC_BODY", this.transform.name, blockCost, AttemptPurchase, I2.Loc.ScriptLocalization.Get(this.ItemTerm));
            // The modal calls AttemptPurchase itself if the player confirms.
            return;
        }
        else
        {
            AttemptPurchase();
        }
    }

    private void AttemptPurchase()
    {
        // The maxed check comes before spending, so a maxed item never deducts currency.
        if (isCurrentlyMaxed)
        {
            OnFailAttemptPurchase.Invoke();
            return;
        }
        //Action can proceed
        if (GameData.AttemptToSpendCurrency(new ItemCost(blockIndexCost, blockCost), "ItemCostHelper"))
        {
            // The award is granted only after AttemptToSpendCurrency reports success.
            if (ShouldAwardBlock)
            {
                GameData.AddBlockToInventory(blockIndexAward, blockAwardAmount, false, 1, false);
            }
            // Listeners receive the cost just paid.
            OnSuccessPurchase.Invoke(blockCost);
            // Refreshes the label, since the owned count has dropped.
            UpdateBlockCost();
        }
        // Action was not complete, item was not purchased
        else
        {
            OnFailAttemptPurchase.Invoke();
            if (this.blockIndexCost == BlockIndex.Runic)
            {
                // Only Runic failures offer the buy-more popup. Other currencies just raise
                // OnFailAttemptPurchase.
                UISpendRunicPopup.CreateBuyMorePopup(blockCost, false);
            }
        }
    }
}
