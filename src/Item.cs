using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Item
{
    public string itemName;
}
