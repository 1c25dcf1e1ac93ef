/*
 * Each pickaxe hit, touch or swing, gets a one percent roll to add a BlockAdder stat modifier
 * under the Chest key. The modifier is removed on each block change and when this object is
 * destroyed.
 */
using UnityEngine;

public class ChestPickaxeScript : MonoBehaviour
{
    private const float CHEST_CHANCE_DOUBLEBLOCK = 0.01f;

    // Start is called before the first frame update
    void Start()
    {
        GameData.TouchPickEvent += RollForSingleBlockDouble;
        GameData.SwingPickEvent += RollForSingleBlockDouble;
        BlockLevelManager.Instance.BlockChange += CheckBlockBreakEvent;
    }

    void RollForSingleBlockDouble(double picks, string picksStr, bool critical, double blkDmg)
    {
        // NextDouble returns a value in [0,1), so testing it against 0.01 passes about one roll in
        // a hundred.
        if (ResourceManager.rand.NextDouble() <= CHEST_CHANCE_DOUBLEBLOCK)
        {   
            StatController.UpdatePlayerStat(Stat.BlockAdder, Pickaxe.Chest, 1f);
        }
    }

    void CheckBlockBreakEvent()
    {
        // Fires on every block change, whether or not a roll succeeded.
        StatController.RemoveStatModifier(Stat.BlockAdder, Pickaxe.Chest);
    }
    
    private void OnDestroy()
    {
        GameData.TouchPickEvent -= RollForSingleBlockDouble;
        GameData.SwingPickEvent -= RollForSingleBlockDouble;
        BlockLevelManager.Instance.BlockChange -= CheckBlockBreakEvent;
        // Removed here too, so a pending bonus does not stay after the object is gone.
        StatController.RemoveStatModifier(Stat.BlockAdder, Pickaxe.Chest);
    }
}
