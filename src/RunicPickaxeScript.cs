using UnityEngine;

/// <summary>The runic pickaxe: runic builds up towards its explosion; the save keeps the build-up.</summary>
public class RunicPickaxeScript : MonoBehaviour
{
    /// <summary>Runic built up towards the next explosion.</summary>
    public static int RunicBuildUpForPickaxeExplosion;
}
