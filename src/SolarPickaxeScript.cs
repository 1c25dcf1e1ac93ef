using UnityEngine;

/// <summary>The solar pickaxe: it holds charges; the save keeps them.</summary>
public class SolarPickaxeScript : MonoBehaviour
{
    /// <summary>Charges held now.</summary>
    public static int CurrentCharges;
}
