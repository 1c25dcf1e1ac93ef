/// <summary>The quest row of the chest to discover.</summary>
public class UIQuestRowChestDiscover : UIQuestRow
{
}
