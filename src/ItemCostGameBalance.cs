/*
 * Holds a currency block and integer cost as plain public fields.
 */
using UnityEngine;

public class ItemCostGameBalance
{
    public BlockIndex blockCost;
    public int costInt;

    public ItemCostGameBalance() { }
}
