/*
 * On start, breaks max(scalar × item level, 6 × scalar + level) tagged blocks; for example, scalar
 * 2 at level 10 breaks max(20, 22) = 22 blocks.
 */
using UnityEngine;

public class ArmorCreepExplode : MonoBehaviour
{
    public int AdditionalBlockScalar = 0;
    public string ArmorCreepTag = "";
    void Start()
    {
        int blocksToBreak = AdditionalBlockScalar * MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.DominatingDeviceOfIron].playerData.Level;
        blocksToBreak = Mathf.Max(AdditionalBlockScalar*6 + MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.DominatingDeviceOfIron].playerData.Level, blocksToBreak);
        BlockLevelManager.BreakBlocks(blocksToBreak, 0, false, ArmorCreepTag);
    }

}
