/*
 * Defines a menu-created asset holding one boss's settings: prefab, icon, reward chest and blocks,
 * health, timer, seasonal event and trophy.
 */
using UnityEngine;
using Trisibo;

[CreateAssetMenu(menuName = "PickCrafter/BossData")]
public class BossData : ScriptableObject
{
    public BossType BossType;
    public Record BossRecord;

    [DelayedAssetType(typeof(GameObject))]
    public DelayedAsset BossPrefab;
    public Sprite BossIcon;
    public ChestSize ChestToAward;
    public string localizedName;

    public bool IsSeasonal;
    public SpecialEvent SpecialEvent;

    public float TimerLimit;

    public int TotalHealth;

    public BlockIndex[] RewardBlockTypes;

    public bool HasTrophy;
    public TrophyType Trophy;
    public bool TrophyAlreadyExists;

    public Sprite CurrentTrophySprite()
    {
        // Without a trophy, null is returned and the TrophyController singleton is not touched.
        if (HasTrophy == false)
        {
            return null;
        }
        else
        {
            return TrophyController.Instance.TrophyDataCollection[Trophy].CurrentTrophySprite();
        }
    }

    /// <summary>
    /// Bosses are timed unless an asset clears this.
    /// </summary>
    public bool HasTimer = true;
}
