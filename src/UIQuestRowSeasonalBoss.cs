/// <summary>The quest row of the boss season's boss; SetupQuest names the boss and shows the row.</summary>
public class UIQuestRowSeasonalBoss : UIQuestRowBoss
{
    public TMPro.TextMeshProUGUI bossNameText;

    public BossType questBoss { get; private set; }

    public void SetupQuest(BossType boss)
    {
        questBoss = boss;
        gameObject.SetActive(true);
        if (bossNameText != null)
            bossNameText.text = boss.ToString();
    }
}
