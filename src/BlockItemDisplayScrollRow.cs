/*
 * A row cell view that fills a fixed set of block widgets from one row's index list, showing a
 * widget for each valid block entry and hiding the rest.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BlockItemDisplayScrollRow : BlockItemDisplayScrollBase
{
    public List<UIBlockWidget> itemDisplays;

    public override void SetData (ref SmallList<BaseCellData> items, int startingIndex, SectionData itemContents , BlockInventoryScrollController scroller)
    {
        for (int i = 0; i < itemDisplays.Count; ++i)
        {
            BlockCellData blockCell = null;
            // Slots past the row's index count, or slots holding index 0, stay empty; with 7
            // widgets and 3 indexes, widgets 3 to 6 are hidden.
            if (i < itemContents.itemIndexes.Count && itemContents.itemIndexes[i] != 0)
                blockCell = items[itemContents.itemIndexes[i]] as BlockCellData;

            // The as-cast also yields null when the entry is a header, so that slot is hidden too.
            if (blockCell != null)
            {
                itemDisplays[i].gameObject.SetActive(true);

                 itemDisplays[i].SetBlock(blockCell.blockDefinition);

            }
            else
            {
                itemDisplays[i].gameObject.SetActive(false);
            }
        }
    }
}
