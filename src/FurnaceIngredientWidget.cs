/*
 * Shows one furnace ingredient as an icon and a count. The count is the recipe's per-unit number
 * times a multiplier, reduced by the furnace discount stat, then compared against the active block
 * inventory. SetRecipe stores the target and draws it, and SetEmpty blanks the widget. While the
 * widget is enabled, a block-added event redraws it whenever that same block type is added.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
///  Put info about one item needed for a furnace recipe in a helpful widget
/// </summary>
public class FurnaceIngredientWidget : MonoBehaviour
{
    public Image resourceImage;
    public TextMeshProUGUI resourceCount;
    public Sprite emptySprite;

    private FurnaceRecipeComponent m_targetRecipe;
    private int m_multCount;
    private bool m_isEmpty;

    private void OnEnable()
    {
        GameData.BlockAddedEvent += GameData_BlockAddedEvent;
    }

    private void OnDisable()
    {
        GameData.BlockAddedEvent -= GameData_BlockAddedEvent;
    }

    public void SetEmpty()
    {
        // This flag is set before blanking so that later UpdateView calls, including event-driven
        // ones, leave the empty look untouched.
        m_isEmpty = true;
        resourceImage.sprite = emptySprite;
        resourceCount.text = string.Empty;
    }

    public void SetRecipe(FurnaceRecipeComponent recipe, int mult)
    {
        m_targetRecipe = recipe;
        m_isEmpty = false;
        m_multCount = mult;
        UpdateView();
    }

    void GameData_BlockAddedEvent(BlockIndex blockIndex, int numOfBlocks)
    {
        if (blockIndex != m_targetRecipe.block) return;

        UpdateView();
    }

    public void UpdateView()
    {
        if (m_isEmpty) return;
        resourceImage.sprite = BlockLevelManager.BlockDataDict[m_targetRecipe.block].Icon;
        resourceCount.color = Color.white;
        int needed = m_targetRecipe.number * m_multCount;

        // Example: number 5 with mult 2 gives 10, and a discount of 15 floors 1.5 to 1, leaving 9
        // shown in blue. The result never drops below 1.
        if (StatController.CalculatedStats[Stat.FurnaceRecipeDiscount] > 0)
        {
            int discount = Mathf.FloorToInt(StatController.CalculatedStats[Stat.FurnaceRecipeDiscount] / 100f * needed);
            if (discount > 0)
            {
                needed -= discount;
                needed = Mathf.Max(1, needed);
                resourceCount.color = ResourceManager.skillBlue;
            }
        }
        
        int owned = (int)GameData.activeBlockInventory[(int)m_targetRecipe.block];
        // If enough is owned, only the cost is shown; otherwise 4 owned of 9 needed shows "4/9" in
        // dark red.
        if (owned >= needed)
        {
            resourceCount.text = needed.ToString();
        }
        else
        {
            resourceCount.text = owned.ToString() + "/" + needed.ToString();
            resourceCount.color = ResourceManager.darkred;
        }
    }

}
