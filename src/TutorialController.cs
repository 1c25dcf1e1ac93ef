/// <summary>
/// The tutorials: one runs until the player has completed it.
/// </summary>
public static class TutorialController
{
    /// <summary>True while the tutorial has not been completed yet.</summary>
    public static bool IsTutorialEnabled(TutorialType tutorial)
    {
        return !GameData.tutorialsCompleted[(int)tutorial];
    }

    // Menus (issue 8)
    /// <summary>Marks the tutorial completed, so it no longer runs.</summary>
    public static void MarkTutorialComplete(TutorialType tutorial)
    {
        GameData.tutorialsCompleted[(int)tutorial] = true;
    }

    /// <summary>
    /// True once the first-time tutorial (its first flag, which a restart of the tutorial clears) is
    /// completed: before that the chests are the tutorial's own, not the normal and daily ones.
    /// </summary>
    public static bool ShouldOpenNormalChests()
    {
        return !IsTutorialEnabled(TutorialType.FTE6_pickstore);
    }
}
