/*
 * A header cell view that passes the cell's localization term to its Localize component, skipping
 * null or empty terms.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using I2.Loc;

public class BlockItemDisplayHeader : BlockItemDisplayScrollBase
{
    public Localize headerLocalize;

    public override void SetData(BaseCellData data)
    {
        BlockHeaderData header = data as BlockHeaderData;
        // If the term is null or empty, the component keeps whatever term it last showed.
        if(!string.IsNullOrEmpty(header.headerTextTerm))
        {
            headerLocalize.SetTerm(header.headerTextTerm);
        }
    }
}
