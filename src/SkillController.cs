/// <summary>The skill tree: a skill is unlocked once it has a level.</summary>
public class SkillController
{
    public static bool IsSkillUnlocked(SkillType skill)
    {
        return GameData.skillLevels[(int)skill] > 0;
    }
}
