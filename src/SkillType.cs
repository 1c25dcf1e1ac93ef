/// <summary>The skills of the skill tree. Saved levels are kept by position, so new skills go at the end.</summary>
public enum SkillType
{
    BlockAdder,
    TapAndHoldEnable,
    ArtifactTrashDuping
}
