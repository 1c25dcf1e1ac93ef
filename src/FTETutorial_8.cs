using UnityEngine;

/// <summary>
/// The first-time tutorial step about the biome menu: it waits for the player to open the biome
/// select screen and then finishes.
/// </summary>
public class FTETutorial_8 : MonoBehaviour
{
    /// <summary>True once the player has opened the biome menu during this step.</summary>
    public bool OpenedBiomeMenu { get; private set; }

    public void OnOpenedBiomeMenu()
    {
        if (OpenedBiomeMenu)
            return;
        OpenedBiomeMenu = true;
        Destroy(gameObject);
    }
}
