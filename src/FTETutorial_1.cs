using UnityEngine;

/// <summary>
/// The first step of the first-time tutorial (tap the block). Created at the start while the
/// tutorial is not completed (a new game) and by a reset; the player's first tap ends it.
/// </summary>
public class FTETutorial_1 : MonoBehaviour
{
    /// <summary>The step running now, if any.</summary>
    public static FTETutorial_1 Current;

    /// <summary>Starts the tutorial's first step (once).</summary>
    public static void CreateTutorial()
    {
        if (Current != null)
            return;
        Current = new GameObject("FTETutorial_1").AddComponent<FTETutorial_1>();
    }

    void OnEnable()
    {
        TapClickArea.OnTapEvent += OnTap;
    }

    /// <summary>The player's first tap on the block ends the step.</summary>
    void OnTap()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        TapClickArea.OnTapEvent -= OnTap;
        if (Current == this)
            Current = null;
    }
}
