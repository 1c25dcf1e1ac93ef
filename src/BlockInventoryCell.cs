/*
 * Plain data records for scroller cells: an empty base type with block and header subtypes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using EnhancedUI;
using I2.Loc;

public class BaseCellData
{

}

public class BlockCellData : BaseCellData
{
    public BlockIndex blockDefinition;
}

public class BlockHeaderData : BaseCellData
{
    public string headerTextTerm;
}
