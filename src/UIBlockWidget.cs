using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One block of the block inventory: its icon and how many of it the player holds.
/// </summary>
public class UIBlockWidget : MonoBehaviour
{
    public Image blockIcon;
    public TextMeshProUGUI countText;

    /// <summary>The block shown now.</summary>
    public BlockIndex Block { get; private set; }

    /// <summary>Shows the block's icon and the count of it in the inventory.</summary>
    public void SetBlock(BlockIndex block)
    {
        Block = block;
        if (blockIcon != null)
            blockIcon.sprite = BlockLevelManager.BlockDataDict[block].Icon;
        if (countText != null)
            countText.text = GameData.activeBlockInventory[(int)block].ToString();
    }
}
