/*
 * Keeps a pooled audio source in step with global game state. It follows the shared pitch event,
 * switches the ocean filters and volume when the ocean effect changes, and turns on a bitcrusher
 * while the Retro pickaxe is active. Subscriptions last from Start to OnDestroy, while OnEnable
 * reads the current ocean and pickaxe state so that a reused pooled object starts in the right
 * state.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioPoolChildScript : MonoBehaviour
{
    [SerializeField]
    private AudioLowPassFilter ChildAudioLowPassFilter = null;
    [SerializeField]
    private AudioDistortionFilter ChildAudioDistortFilter = null;
    [SerializeField]
    private Bitcrusher BitCrusherScript = null;
    [SerializeField]
    private AudioSource ThisAudioSource = null;
    [SerializeField]
    private float OceanVolume = 0;

    private void Start()
    {
        AudioManager.PitchChange += UpdatePitch;
        OceanEffectScript.OceanEffectStatus += ShouldEnableOceanAudioFilters;
        PickaxeController.PickaxeSwitched += CheckSpecialPickaxe;
    }

    private void OnDestroy()
    {
        AudioManager.PitchChange -= UpdatePitch;
        OceanEffectScript.OceanEffectStatus -= ShouldEnableOceanAudioFilters;
        PickaxeController.PickaxeSwitched -= CheckSpecialPickaxe;
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on first activation, so the current state is applied before
        // the handlers are attached.
        ShouldEnableOceanAudioFilters(OceanEffectScript.IsEnabled);
        CheckSpecialPickaxe();
    }

    private void UpdatePitch(float pitch)
    {
        ThisAudioSource.pitch = pitch;
    }

    private void ShouldEnableOceanAudioFilters(bool status)
    {
        if (ThisAudioSource != null)
        {
            if (status)
            {
                // Under the ocean effect the volume drops to the serialized OceanVolume, and
                // otherwise it returns to 1.
                ThisAudioSource.volume = OceanVolume;
            }
            else
            {
                ThisAudioSource.volume = 1;
            }
        }

        if (ChildAudioDistortFilter != null)
        {
            ChildAudioDistortFilter.enabled = status;
        }

        if (ChildAudioLowPassFilter != null)
        {
            ChildAudioLowPassFilter.enabled = status;
        }
    }

    private void CheckSpecialPickaxe()
    {
        if (PickaxeController.ActivePickaxe == Pickaxe.Retro)
        {
            BitCrusherScript.SetState(true);
        }
        else
        {
            BitCrusherScript.SetState(false);
        }
    }
}
