/*
 * Turns an armed tap into an action on the current boss or level. During a boss fight it picks by
 * boss type: some bosses end in success, the rabbit starts its end phase, the dog bosses end
 * through the failure path, and any other boss loses its full remaining health. Outside boss
 * fights it bakes an expanding object if one exists, or else breaks blocks and shakes the camera.
 */
using UnityEngine;

public class TheBeastPrimaryAbility : MonoBehaviour
{
    public CameraShakeHelper cameraShakeHelper;

    public UnityEngine.Events.UnityEvent OnTap;
    
    public bool isReadyToSwip = false;
    
    private void Update()
    {
        // GetMouseButtonDown is true only on the press frame, so each press acts once while armed.
        if (isReadyToSwip && Input.GetMouseButtonDown(0))
        {
            if (BossControllerNew.BossActive)
            {
                // With no BossScript found, no branch runs, but OnTap still fires below.
                BossScript bossScript = FindObjectOfType<BossScript>();

                if (bossScript &&
                    (bossScript.BossDataObj.BossType == BossType.Witch ||
                     bossScript.BossDataObj.BossType == BossType.SpookyWitch ||
                     bossScript.BossDataObj.BossType == BossType.BoleMole))
                {
                    bossScript.EndBossSuccess();
                }
                else if (bossScript && bossScript.BossDataObj.BossType == BossType.Rabbit)
                {
                    RabbitBossScript bossScriptRabbit = FindObjectOfType<RabbitBossScript>();

                    if (bossScriptRabbit)
                    {
                        StartCoroutine(bossScriptRabbit.EndBossPhase());
                    }
                }
                else if (bossScript &&
                         (bossScript.BossDataObj.BossType == BossType.Doggo ||
                          bossScript.BossDataObj.BossType == BossType.DoggoSnow))
                {
                    bossScript.EndBossFailure();
                }
                else if (bossScript)
                {
                    BossHealthHelper bossHealthHelper = FindObjectOfType<BossHealthHelper>();

                    if (bossHealthHelper)
                    {
                        // Invulnerability is cleared first; then the current health is passed as
                        // the amount, e.g. 40 remaining is reduced by 40.
                        bossHealthHelper.IsInvulnerable = false;
                        bossHealthHelper.DecrementBossHealth(bossScript.CurrentBossHealth);
                    }
                }
            }
            else
            {
                ExpandingObject expandingObject = FindObjectOfType<ExpandingObject>();
                
                if (expandingObject)
                {
                    StartCoroutine(expandingObject.ChangeToBaked());
                }
                else
                {
                    BlockLevelManager.BreakBlocks(1, 0);
                    cameraShakeHelper.StartShake();
                }
            }

            OnTap.Invoke();
        }
    }
}
