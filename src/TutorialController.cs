/// <summary>
/// The tutorials: one runs until the player has completed it.
/// </summary>
public class TutorialController
{
    /// <summary>True while the tutorial has not been completed yet.</summary>
    public static bool IsTutorialEnabled(TutorialType tutorial)
    {
        return !GameData.tutorialsCompleted[(int)tutorial];
    }
    // save (issue 16)
    /// <summary>The scene's tutorial controller (what a reset that skips the tutorial calls).</summary>
    public static readonly TutorialController Instance = new TutorialController();

    /// <summary>Marks every first-time tutorial as completed, so none of them starts.</summary>
    public void _DebugMarkFTEComplete()
    {
        for (int i = 0; i < GameData.tutorialsCompleted.Length; i++)
            GameData.tutorialsCompleted[i] = true;
    }
}
