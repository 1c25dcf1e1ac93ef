/*
 * Shows a target object when something in the store can be bought. The gear check looks for an
 * affordable gear item that is not priced in runic blocks and not skipped. The pickaxe check looks
 * for a locked, purchasable, affordable pickaxe in an unlocked biome. Each check runs only when
 * its flag is set. The result is recomputed on enable and whenever blocks are added or spent, and
 * the object is toggled only when its state differs.
 */
using UnityEngine;

public class StoreItemAvailablePip : MonoBehaviour
{
    public bool useGearBuy;
    public bool usePickaxeBuy;

    public GameObject targetObject;

    private void OnEnable()
    {
        // Removing each handler before adding it keeps a single subscription across repeated
        // enables. Handlers are removed only in OnDestroy, so the pip keeps updating while
        // disabled.
        GameData.BlockAddedEvent -= GameData_BlockAddedEvent;
        GameData.BlockAddedEvent += GameData_BlockAddedEvent;

        GameData.OnBlockSpentEvent -= GameData_OnBlockSpentEvent;
        GameData.OnBlockSpentEvent += GameData_OnBlockSpentEvent;

        CheckToSetTargetActive();
    }

    private void OnDestroy()
    {
        GameData.BlockAddedEvent -= GameData_BlockAddedEvent;
        GameData.OnBlockSpentEvent -= GameData_OnBlockSpentEvent;
    }

    void GameData_OnBlockSpentEvent()
    {
        CheckToSetTargetActive();
    }

    void GameData_BlockAddedEvent(BlockIndex blockIndex, int numOfBlocks)
    {
        CheckToSetTargetActive();
    }

    public void CheckToSetTargetActive()
    {
        if (null == targetObject) return;

        var gearShow = useGearBuy ? CheckGear() : false;
        var pickShow = usePickaxeBuy ? CheckPickaxes() : false;

        var finalShow = gearShow || pickShow;

        if (targetObject.activeSelf != finalShow)
        {
            targetObject.SetActive(finalShow);
        }
    }

    private bool CheckGear()
    { 
        var gearList = GameData.GearStoreItemList;
        bool doShowGearPip = false;
        if (null != gearList)
        {
            for (int i = 0; i < gearList.Count; ++i)
            {
                // An item without a cost never counts.
                if (null != gearList[i].iCost && gearList[i].affordable
                    && gearList[i].iCost.currencyBlock != BlockIndex.Runic
                    && !gearList[i].skipped)
                {
                    doShowGearPip = true;
                    break;
                }
            }

        }

        return doShowGearPip;
    }

    private bool CheckPickaxes()
    {

        bool showPickPip = false;
        for (int i = 0; i < PickaxeController.PickaxeRenderOrder.Length; ++i)
        {

            var pickaxe = PickaxeController.PickaxeRenderOrder[i];

            bool isPickLocked = PickaxeController.IsLocked(pickaxe);
            bool isPurchasable = PickaxeController.IsPurchasable(pickaxe);
            int pickBlockIndex = (int)PickaxeController.GetPurchaseBlock(pickaxe);

            int blockCost = PickaxeController.GetBlockCost(pickaxe);
            bool hasBlockNeeded = (int)GameData.activeBlockInventory[pickBlockIndex] >= blockCost;
            bool isRunicCost = PickaxeController.GetPurchaseBlock(pickaxe) == BlockIndex.Runic;
            
            bool comingSoon = PickaxeController.GetIsComingSoon(pickaxe);
            bool isHidden = PickaxeController.GetIsHidden(pickaxe);

            // A pickaxe's biome counts as unlocked if that biome or the one an index below it is
            // unlocked. Index 0 is clamped, so it checks itself twice.
            int iBiom = (int)PickaxeController.GetBiomeAffinity(pickaxe);
            bool biomeIsUnlocked = (bool)GameData.biomesUnlocked[iBiom]
                || (bool)GameData.biomesUnlocked[Mathf.Max(0, iBiom - 1)];
            // For these biomes, the unlock test is replaced by simply owning enough of the
            // purchase block.
            if (BiomeController.IsBiomeSpecialNonCannon((Biomes)iBiom))
            {
                biomeIsUnlocked = hasBlockNeeded;
            }
            

            // The first pickaxe that meets every condition ends the search.
            if (isPickLocked && isPurchasable && biomeIsUnlocked && hasBlockNeeded
                && !isRunicCost
                && !comingSoon && !isHidden)
            {
                showPickPip = true;
                break;
            }
        }

        return showPickPip;
    }
}
