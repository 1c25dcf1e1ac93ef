using UnityEngine;

/// <summary>The lunar pickaxe: it holds charges; the save keeps them.</summary>
public class LunarPickaxeScript : MonoBehaviour
{
    /// <summary>Charges held now.</summary>
    public static int CurrentCharges;
}
