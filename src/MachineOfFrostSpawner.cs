/*
 * While the pickaxe power state is Active, a repeating timer spawns shards at random points along
 * the top of the tap area. No shard spawns while a boss is active or once the shard cap is passed.
 * Each shard's death extends the active power duration by DurationIncreasePerShard. When the power
 * ends, the count resets and the timer stops.
 */
using UnityEngine;
using UnityEngine.Events;

public class MachineOfFrostSpawner : MonoBehaviour
{
    public int MinShardToSummon = 5;
    public float DurationIncreasePerShard = 5f;
    public GameObject shardChildObject;

    private int maxShardCount;
    private int shardCount;

    private void Start()
    {
        PickaxePowerController.PickaxePowerEvent += checkPowerState;
    }

    private void OnDestroy()
    {
        PickaxePowerController.PickaxePowerEvent -= checkPowerState;
        TimerController.StopAndUnsubscribe("MachineOfFrostSpawn", SpawnChildShard);
    }


    void SpawnChildShard()
    {
        // Uses >, so with MinShardToSummon 5 and item level 2 (a cap of 7), shards spawn while the
        // count is 0 through 7, eight in all.
        if (shardCount > getMaxShards() || PickaxePowerController.CurrentPowerState != PickaxePowerController.PowerState.Active || BossControllerNew.BossActive)
            return;

        Vector3[] corners = new Vector3[4];
        TapClickArea.rectTransform.GetWorldCorners(corners);

        GameObject shard = Instantiate(shardChildObject, new Vector3(Random.Range(corners[0].x, corners[2].x), corners[1].y, shardChildObject.transform.position.z), Quaternion.identity);
        shard.GetComponentInChildren<HealthHelper>().DeathCallback.AddListener(onDestroyChildCallback);

        shardCount++;
    }

    void checkPowerState(PickaxePowerController.PowerState pState)
    {
        if (pState == PickaxePowerController.PowerState.End)
        {
            // Reset so the next Active period starts counting from zero.
            shardCount = 0;
            TimerController.StopAndUnsubscribe("MachineOfFrostSpawn", SpawnChildShard);
        }
        else if (pState == PickaxePowerController.PowerState.Active)
            TimerController.AddStartTimer("MachineOfFrostSpawn", 1f, 8f, true,SpawnChildShard);
    }

    void onDestroyChildCallback()
    {
        PickaxePowerController.BoostActiveDuration(DurationIncreasePerShard);
    }

    int getMaxShards()
    {
        // The cap grows by one for each level of the MythicalMachineOfFrost item.
        return MinShardToSummon + MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.MythicalMachineOfFrost].playerData.Level;
    }
}
