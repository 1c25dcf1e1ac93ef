/*
 * Defines a row's layout record and a base cell view whose two SetData overloads do nothing unless
 * a subclass overrides them.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class SectionData
{
    /// <summary>
    /// These are indexes into the shared cell list, and the row view treats an entry of 0 as an
    /// empty slot.
    /// </summary>
    public List<int> itemIndexes = new List<int>();
    public BaseCellData typeOfCell;
}

public class BlockItemDisplayScrollBase : EnhancedScrollerCellView
{
    public virtual void SetData(ref SmallList<BaseCellData> items, int startingIndex, SectionData itemContents, BlockInventoryScrollController scroller) { }
    public virtual void SetData(BaseCellData item) { }
}
