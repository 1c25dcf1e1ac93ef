using UnityEngine;

/// <summary>The picks counter of the interface.</summary>
public class UIPickCount : MonoBehaviour
{
    /// <summary>Whether the counter shows that picks per second are multiplied by a boost.</summary>
    public static bool PPSMulitplierEnabled;
}
