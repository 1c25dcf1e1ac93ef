using UnityEngine;

/// <summary>The merge crafter pickaxe: it levels up from the blocks merged into it; the save keeps both.</summary>
public class MergeCrafterPickaxeScript : MonoBehaviour
{
    /// <summary>Blocks merged towards the next level.</summary>
    public static int MergePickaxeBlockQuantity;
    /// <summary>The pickaxe's merge level.</summary>
    public static int MergePickaxeLevel;
}
