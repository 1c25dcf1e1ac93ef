using UnityEngine;

/// <summary>
/// Holds the tutorial steps on screen.
/// </summary>
public class UITutorialManager
{
    /// <summary>The game's tutorial manager.</summary>
    public static readonly UITutorialManager Instance = new UITutorialManager();

    /// <summary>Removes every tutorial step that is running.</summary>
    public void DestroyTutorials()
    {
        if (FTETutorial_1.Current != null)
            Object.Destroy(FTETutorial_1.Current.gameObject);
        foreach (FTETutorial_8 step in Object.FindObjectsOfType<FTETutorial_8>())
            Object.Destroy(step.gameObject);
    }
}
