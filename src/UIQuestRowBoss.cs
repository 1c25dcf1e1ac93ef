/// <summary>
/// The quest row of the boss to defeat: the blocks broken towards the next boss summon, and the
/// summon timer while it runs.
/// </summary>
public class UIQuestRowBoss : UIQuestRow
{
    public TMPro.TextMeshProUGUI timerText;

    public override void UpdateView()
    {
        base.UpdateView();
        ShowProgress(BossControllerNew.blocksForSummon, GameBalance.gameBalance.BossBlockRequirement);
        if (timerText != null)
            timerText.text = BossControllerNew.bossSummonTimerRemaining > 0 ? FentetixNew.UIUtility.SecondsToTimeCharString(BossControllerNew.bossSummonTimerRemaining, false, true, true) : "";
    }
}
