using System;
using UnityEngine;

/// <summary>
/// One skill of the tree: the stat it raises (when it gives one) and by how much per level, and
/// its icon (Resources/Skills/Icons/&lt;skill&gt;).
/// </summary>
[Serializable]
public class SkillData
{
    public const string SkillIconPathPrefix = "Skills/Icons/";

    public SkillType skillType;
    public bool givesStat;
    public Stat stat;
    public float statPerLevel;

    public Sprite skillIcon
    {
        get { return Resources.Load<Sprite>(SkillIconPathPrefix + skillType); }
    }
}
