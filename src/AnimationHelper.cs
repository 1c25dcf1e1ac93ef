/*
 * Wraps a legacy Animation component with null-guarded play, blend and stop calls, and forwards
 * animation events to UnityEvents. It also picks a weighted random clip: PlayRandomAnimation
 * recomputes every clip's weight from the current Luck stat before each pick, so the odds follow
 * stat changes. GetRandomClip then walks the list, subtracting each weight from the roll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AnimationHelper : MonoBehaviour
{

	public Animation animationRef;

	[System.Serializable]
	public struct WeightedAnimationClip {
		public int BaseWeight;
		public int LuckWeight;
		[HideInInspector]
		public int CalculatedWeight;
		public AnimationClip AnimationClipObject;
	}
	public List<WeightedAnimationClip> WeightedAnimationClips = new List<WeightedAnimationClip>();

	public UnityEvent OnAnimationCompleteEvent;
	public UnityEvent[] OnAnimationEvents;

	/// <summary>
	/// Sum of all CalculatedWeight values, which is the exclusive upper bound for the roll.
	/// </summary>
	private int TotalWeight;

	private void Reset() {
		if (animationRef == null) {
			animationRef = GetComponent<Animation>();
		}
	}

	private void Awake() {
		if (animationRef == null) {
			Animation anims = GetComponent<Animation>();
			if (anims != null) {
				animationRef = anims;
			}
		}
	}

	private void CalculateWeights() {
		TotalWeight = 0;
		WeightedAnimationClip weightedAnimationClip;
		
		for (int i = 0; i < WeightedAnimationClips.Count; i++) {
			weightedAnimationClip = WeightedAnimationClips[i];
			// Example: BaseWeight 10, LuckWeight 2 and Luck 3.5 give 10 + 7 = 17; the int cast
			// drops any fraction.
			weightedAnimationClip.CalculatedWeight = (int)(weightedAnimationClip.BaseWeight + (StatController.CalculatedStats[Stat.Luck] * weightedAnimationClip.LuckWeight));
			WeightedAnimationClips[i] = weightedAnimationClip;
			TotalWeight += weightedAnimationClip.CalculatedWeight;
		}
	}

	public void AddRandomOffset() {
		// Starting at a random normalized time keeps several copies of one animation out of step.
		if (animationRef != null && animationRef.clip != null && animationRef[animationRef.clip.name] != null) {
			animationRef[animationRef.clip.name].normalizedTime = UnityEngine.Random.Range(0f, 1f);
		}
	}

	public void OnAnimationComplete() {
		OnAnimationCompleteEvent.Invoke();
	}

	public void OnAnimationEvent(int index) {
		// Indexes at or beyond the array length are ignored.
		if (OnAnimationEvents.Length > index) {
			OnAnimationEvents[index].Invoke();
		}
	}

	public void PlayAnimation(string animationName) {
		if (animationRef != null) {
			animationRef.Play(animationName, PlayMode.StopAll);
		}
	}

	public void PlayAnimation(AnimationClip animationClip) {
		if (animationRef != null) {
			animationRef.Play(animationClip.name, PlayMode.StopAll);
		}
	}

	public void StopAnimations() {
		if (animationRef != null) {
			animationRef.Stop();
		}
	}

	public void PlayAnimationBlend(string animationName) {
		if (animationRef != null) {
			animationRef.Blend(animationName);
		}
	}

	public void PlayAnimationBlend(AnimationClip animationClip) {
		if (animationRef != null) {
			animationRef.Blend(animationClip.name);
		}
	}

	public void PlayRandomAnimation() {
		CalculateWeights();

		AnimationClip clipToPlay = GetRandomClip();

		PlayAnimation(clipToPlay);
	}

	private AnimationClip GetRandomClip() {
		// Trace with weights 5 and 3: a roll of 6 is not below 5, becomes 1 after subtracting, and
		// is below 3, so the second clip is chosen. An empty list returns null.
		int randomInt = ResourceManager.rand.Next(0, TotalWeight);
		AnimationClip clipToReturn = null;
		
		foreach(WeightedAnimationClip clip in WeightedAnimationClips) {
			if (randomInt < clip.CalculatedWeight) {
				clipToReturn = clip.AnimationClipObject;
				break;
			}
			randomInt -= clip.CalculatedWeight;
		}

		return clipToReturn;
	}
}
