/*
 * While enabled, listens for pickaxe power changes; on each switch to Active while a boss summon
 * countdown is running, it shortens that countdown and shows chest-discover feedback.
 */
using UnityEngine;
using static PickaxePowerController;

public class SonoChronPickaxeScript : MonoBehaviour
{
    public AudioClip reloadAudio;

    [SerializeField] private int SecondsToReduceBossTimer = 3600;


    void Start()
    {
        PickaxePowerEvent += CheckPickaxePower;
    }

    void OnDestroy()
    {
        // The event is static, so unsubscribing here stops it from calling back into a destroyed
        // object.
        PickaxePowerEvent -= CheckPickaxePower;
    }

    void CheckPickaxePower(PowerState pState)
    {
        if (pState == PowerState.Active)
        {
            // trigger audio/vfx on chamber
            if (BossControllerNew.bossSummonTimerRemaining > 0)
            {
                UIChestDiscover.Instance.Show();
                // Example: 5000 remaining minus 3600 gives 1400; with 1000 remaining, -2600 is
                // passed to SetTimer.
                BossControllerNew.SetTimer(BossControllerNew.bossSummonTimerRemaining - SecondsToReduceBossTimer);
                if(UIChestDiscover.Instance.reloadEffect != null)
                {
                    // Switching the effect off first makes it re-enable even if it is already
                    // active.
                    UIChestDiscover.Instance.reloadEffect.SetActive(false);
                    UIChestDiscover.Instance.reloadEffect.SetActive(true);
                    AudioManager.Play(reloadAudio, 0f);
                }

            }
        }
    }
}
