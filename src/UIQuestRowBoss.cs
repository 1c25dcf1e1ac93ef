/// <summary>The quest row of the boss to defeat.</summary>
public class UIQuestRowBoss : UIQuestRow
{
}
