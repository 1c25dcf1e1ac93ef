/// <summary>The branches of the skill tree; each has its own prestige (transcend) level in the save.</summary>
public enum SkillTree
{
    Mining,
    Idle,
    Special
}
