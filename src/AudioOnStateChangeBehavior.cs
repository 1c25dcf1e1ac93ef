/*
 * Plays a clip when an Animator state is entered. In interruptable mode it takes a source from
 * AudioManager on entry and stops that same source on exit; otherwise it plays through
 * AudioManager.Play and leaves the sound running.
 */
using UnityEngine;

public class AudioOnStateChangeBehavior : StateMachineBehaviour
{
	[SerializeField]
	private AudioClip AudioToPlay;
	[SerializeField]
	private bool ShouldBeInterruptableAudio;

	/// <summary>
	/// Holds the source from the last entry so that exit stops that source.
	/// </summary>
	private AudioSource InterruptableAudioSource;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (ShouldBeInterruptableAudio) {
			InterruptableAudioSource = AudioManager.GetInterruptableAudioSource();
			if (InterruptableAudioSource != null) {
				InterruptableAudioSource.clip = AudioToPlay;
				InterruptableAudioSource.Play();
			}
		} else {
			AudioManager.Play(AudioToPlay);
		}
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (ShouldBeInterruptableAudio && InterruptableAudioSource != null) {
			InterruptableAudioSource.Stop();
		}
    }
}
