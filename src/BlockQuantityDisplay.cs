/*
 * Shows the inventory count of one block type, refreshing on start, on enable, on any spend event,
 * and on add events for that block.
 */
using TMPro;
using UnityEngine;
using static GameData;

public class BlockQuantityDisplay : MonoBehaviour
{
    public BlockIndex blockToTrack;
    public TextMeshProUGUI quantityText;

    private void Start()
    {
        BlockAddedEvent += checkBlockQuantity;
        OnBlockSpentEvent += updateBlockQuantity;
        updateBlockQuantity();
    }


    private void OnEnable()
    {
        updateBlockQuantity();
    }

    private void OnDestroy()
    {
        BlockAddedEvent -= checkBlockQuantity;
        OnBlockSpentEvent -= updateBlockQuantity;
    }

    private void checkBlockQuantity(BlockIndex block, int blockCount)
    {
        if(block == blockToTrack)
        {
            updateBlockQuantity();
        }
    }

    private void updateBlockQuantity()
    {
        // activeBlockInventory is indexed by the block enum's integer value, so the enum order
        // must match the array layout.
        quantityText.text = activeBlockInventory[(int)blockToTrack].ToString();
    }
}
