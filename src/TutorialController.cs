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

    // Menus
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

    // save
    /// <summary>The scene's tutorial controller (what a reset that skips the tutorial calls).</summary>
    public static readonly TutorialController Instance = new TutorialController();

    /// <summary>Marks every first-time tutorial as completed, so none of them starts.</summary>
    public void _DebugMarkFTEComplete()
    {
        for (int i = 0; i < GameData.tutorialsCompleted.Length; i++)
            GameData.tutorialsCompleted[i] = true;
    }

    // Mobs: the features the first-time tutorial unlocks step by step. The tutorial
    // here has no steps before them, so they are open from the start.
    public static bool ChestDiscoveryEnabled()
    {
        return true;
    }

    public static bool SkillTreeEnabled()
    {
        return true;
    }

    // Abilities: like the features above, the boss is open from the start, as the
    // tutorial here has no step before it.
    /// <summary>True once the tutorial lets the boss (and the canvases that go with it) show.</summary>
    public static bool BossEnabled()
    {
        return true;
    }
}
