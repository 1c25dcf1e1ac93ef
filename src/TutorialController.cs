/// <summary>
/// The first-time tutorial's gates on features. No tutorial step runs in this build, so the
/// features it would hold back are open.
/// </summary>
public static class TutorialController
{
    /// <summary>True when the skill tree (and with it the mobs) is open to the player.</summary>
    public static bool SkillTreeEnabled()
    {
        return true;
    }

    /// <summary>True when chests can be discovered (and the chest creep appear).</summary>
    public static bool ChestDiscoveryEnabled()
    {
        return true;
    }
}
