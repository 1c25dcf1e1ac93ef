using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Item
{
    public string itemName;

    // Reward display: RewardData shows an item reward by these two.
    /// <summary>The localization term of the item's name.</summary>
    public string NameKey;

    /// <summary>The item's icon.</summary>
    public Trisibo.DelayedAsset UIIcon = new Trisibo.DelayedAsset();
}
