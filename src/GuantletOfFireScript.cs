/*
 * Spawns shard objects at random points along the top edge of the tap area on a repeating timer,
 * but only while an ability is on cooldown and no boss is active. When a shard's HealthHelper
 * reports death, one random ability on cooldown has its cooldown cut by the base reduction plus
 * the FabledGuantletOfFire item level. That ability's reload particle effect then shows for five
 * seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class GuantletOfFireScript : MonoBehaviour
{
    public float DurationOfFloatToReduceCooldown = 5f;
    private string GuantletTimer = "GuantletOfFireTimer";
    public GameObject shardChildObject;
    public int MinShardToSummon = 5;

    public static int CurrentCooldownReductionPerShard = 5;

    private int maxShardCount;
    private int shardCount;

    public Sprite GauntletOfFireIcon;

    private void Start()
    {
        // Repeating timer; OnDestroy stops it using the same name and callback.
        TimerController.AddStartTimer(GuantletTimer, 5f, 20f, true,SpawnChildShard);
    }

    private void OnDestroy()
    {
        TimerController.StopAndUnsubscribe(GuantletTimer, SpawnChildShard);
    }

    private void SpawnChildShard()
    {
        if (!AbilityController.AnyAbilityOnCooldown() || BossControllerNew.BossActive)
            return;

        Vector3[] corners = new Vector3[4];
        // Unity fills corners as bottom-left, top-left, top-right, bottom-right, so x spans
        // corners[0] to corners[2] and corners[1].y is the top edge.
        TapClickArea.rectTransform.GetWorldCorners(corners);

        GameObject shardObject = Instantiate(shardChildObject, new Vector3(Random.Range(corners[0].x, corners[2].x), corners[1].y, shardChildObject.transform.position.z), Quaternion.identity);
        shardObject.GetComponentInChildren<HealthHelper>().DeathCallback.AddListener(onDestroyChildCallback);

        shardCount++;
    }

    /// <summary>
    /// Rechecks cooldowns because the ability that was cooling when the shard spawned may have
    /// finished before the shard died.
    /// </summary>
    public static void onDestroyChildCallback()
    {
        var abilityButtons = UIAbilityScreen.Instance.abilitybuttons;

        if (AbilityController.AnyAbilityOnCooldown())
        {
            int abilityIdx = AbilityController.GetRandomAbilityOnCooldown();

            // Turning it off and then on restarts the effect even if it was already playing.
            abilityButtons[abilityIdx].ReloadParticleEffect.SetActive(false);
            abilityButtons[abilityIdx].ReloadParticleEffect.SetActive(true);

            // Kept in a local so the delayed lambda turns off this same button's effect.
            var abilityButtonWithReloadEffectToDisable = abilityButtons[abilityIdx];
            
            // Example: a base of 5 with item level 3 cuts 8 seconds.
            int reduceTime = CurrentCooldownReductionPerShard + MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.FabledGuantletOfFire].playerData.Level;
            
            AbilityController.AbilitiesEquipped[abilityIdx].ReduceCoolDownBySeconds(reduceTime);

            GameLogic.Instance.StartCoroutineWithDelay(() => 
                { 
                    abilityButtonWithReloadEffectToDisable.ReloadParticleEffect.SetActive(false); 
                },
                5f);
        }
    }
}
