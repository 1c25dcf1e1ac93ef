/// <summary>The quest row of the chest to discover: the walls broken towards the next found chest.</summary>
public class UIQuestRowChestDiscover : UIQuestRow
{
    public override void UpdateView()
    {
        base.UpdateView();
        ShowProgress(ChestDiscoverController.instance.wallBrokenProgress, GameBalance.gameBalance.chestDiscoveryBlockCounter);
    }
}
