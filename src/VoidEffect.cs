using UnityEngine;

/// <summary>The effect of the Void biome, which passes through phases as its blocks are broken.</summary>
public class VoidEffect : MonoBehaviour
{
    /// <summary>The phases; the balance gives the blocks each one needs.</summary>
    public enum VoidState
    {
        Sigmoid,
        Null,
        Lux
    }
}
