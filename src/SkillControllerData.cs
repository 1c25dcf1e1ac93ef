using System.Collections.Generic;
using Fentetix;

/// <summary>The skills' data, from Resources/ScriptableObjects/SkillControllerData.</summary>
public class SkillControllerData : ScriptableSingleton<SkillControllerData>
{
    public List<SkillData> skills = new List<SkillData>();

    /// <summary>The skill's entry; null when there is none.</summary>
    public SkillData GetSkillData(SkillType skill)
    {
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i].skillType == skill)
                return skills[i];
        }

        return null;
    }
}
