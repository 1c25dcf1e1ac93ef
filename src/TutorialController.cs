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
}
