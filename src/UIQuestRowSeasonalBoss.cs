/// <summary>
/// The quest row of the boss season's boss; SetupQuest names the boss and shows the row. Besides the
/// summon progress it shows the time left in the live season (GameData.lastBossSeasonEndTime).
/// </summary>
public class UIQuestRowSeasonalBoss : UIQuestRowBoss
{
    public TMPro.TextMeshProUGUI bossNameText;
    public TMPro.TextMeshProUGUI seasonTimeText;

    public BossType questBoss { get; private set; }

    public void SetupQuest(BossType boss)
    {
        questBoss = boss;
        gameObject.SetActive(true);
        if (bossNameText != null)
            bossNameText.text = boss.ToString();
    }

    public override void UpdateView()
    {
        base.UpdateView();
        if (seasonTimeText != null)
            seasonTimeText.text = FentetixNew.UIUtility.SecondsToTimeCharString((int)(GameData.lastBossSeasonEndTime - PFServerTime.PFUnixTime), true, false, true);
    }
}
