/*
 * Runs a timed teaser sequence. While enabled it dims the main light and plays an entrance sound;
 * 15 seconds later it plays a second sound and slides an image up onto the screen, flashes it
 * between two textures, and lets a tap slide it back off. Update steps a State delegate, and OnGUI
 * draws the image and steps a separate GUIState delegate; each step hands over to the next by
 * replacing its delegate. Disabling or destroying the object sets the light intensity to 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HerobrineTeaser : MonoBehaviour {
	[SerializeField]
	private AudioClip SFX_ParticleSystemEntrance;
	[SerializeField]
	private AudioClip SFX_HerobrineDramatic;
	[SerializeField]
	private float fadeSpeed;

	[SerializeField]
	private Texture2D HerobrineBlackTexture;
	[SerializeField]
	private Texture2D HerobrineRegularTexture;
	
	private float lowIntensity = 0f;
	private LTRect location;
	private Vector2 destination;
	private System.Action State;
	private System.Action GUIState;
	private float cWidth;
	private float cHeight;
	private LTRect rectPos;
	private Vector2 restDes;
	
	private Texture2D ActiveTexture;

	private void OnEnable () {
		ResourceManager.MainLight.intensity = 1f;
		State = DimLight;
		// The image is 75% of the screen width and twice as tall, and x = 12.5% centres it. It
		// starts 12.5% of the screen height below the bottom edge: on a 1080x1920 screen that is
		// 810x1620 at (135, 2160), resting at y 576.
		cWidth = Screen.width * 0.75f;
		cHeight = cWidth * 2f;
		rectPos = new LTRect(Screen.width * 0.125f, Screen.height + (Screen.height * 0.125f), cWidth, cHeight);
		restDes = new Vector2(Screen.width * 0.125f, Screen.height * .30f);

		ActiveTexture = HerobrineBlackTexture;
	}

	private void OnDestroy () {
		ResourceManager.MainLight.intensity = 2f;
	}

	private void OnDisable () {
		ResourceManager.MainLight.intensity = 2f;
	}

	// Update is called once per frame
	void Update () {
		if (State != null) {
			State();	
		}
	}

	private void OnGUI () {
		// Sets this GUI's draw order; lower depths draw on top.
		GUI.depth = 7;
		GUI.DrawTexture(rectPos.rect, ActiveTexture);
		
		if (GUIState != null) {
			GUIState();
		}
	}

	private void DimLight () {		
		// Lerp moves the intensity a fraction fadeSpeed * deltaTime of the way to 0 each frame, so
		// it slows as it nears 0 and hands over at 0.2.
		ResourceManager.MainLight.intensity = Mathf.Lerp(ResourceManager.MainLight.intensity, lowIntensity, fadeSpeed * Time.deltaTime);
		if (ResourceManager.MainLight.intensity <= 0.2f) {
			State = IntroParticleSystem;
		}
	}

	private void IntroParticleSystem () {
		AudioManager.Play(SFX_ParticleSystemEntrance);
		// State is cleared at once so the entrance sound plays on a single frame only.
		State = null;

		StartCoroutine(WaitThenExecute(15, IntroHerobrine));
	}

	private void IntroHerobrine () {
		AudioManager.Play(SFX_HerobrineDramatic, 0.25f);
		
		GUIState = AnimateHerobrineIn;
	}

	private IEnumerator WaitThenExecute(float waitTime, System.Action inputAction) {
		yield return new WaitForSeconds(waitTime);
		inputAction();
	}

	private void AnimateHerobrineIn() {
		LeanTween.move(rectPos, restDes, 0.06f).setEase(LeanTweenType.easeOutQuad).setDelay(0.15f);

		GUIState = ButtonHerobrine;

		// Eight timed toggles in two groups of four; starting from the black texture, each group
		// ends back on black.
		StartCoroutine(WaitThenExecute(0.35f, FlashHerobrine));
		StartCoroutine(WaitThenExecute(0.40f, FlashHerobrine));
		StartCoroutine(WaitThenExecute(0.45f, FlashHerobrine));
		StartCoroutine(WaitThenExecute(0.50f, FlashHerobrine));
		StartCoroutine(WaitThenExecute(2.35f, FlashHerobrine));
		StartCoroutine(WaitThenExecute(2.40f, FlashHerobrine));
		StartCoroutine(WaitThenExecute(2.45f, FlashHerobrine));
		StartCoroutine(WaitThenExecute(2.50f, FlashHerobrine));
	}

	private void FlashHerobrine() {
		ActiveTexture = (ActiveTexture == HerobrineRegularTexture) ? HerobrineBlackTexture : HerobrineRegularTexture;
	}

	private void ButtonHerobrine () {
		// An invisible button covering the image is drawn on every OnGUI call while this is the
		// GUIState.
		if (GUI.Button(rectPos.rect, GUIContent.none, GUIStyle.none)) {
			GUIState = AnimateHerobrineOut;
		}
	}

	private void AnimateHerobrineOut () {
		LeanTween.move(rectPos, new Vector2(Screen.width * 0.125f, Screen.height + (Screen.height * 0.125f)), 0.25f).setEase(LeanTweenType.easeOutQuad).setDelay(0.15f);
		// FadeInText clears GUIState on its next OnGUI call, so nothing more runs after the
		// slide-out.
		GUIState = FadeInText;
	}

	private void FadeInText () {
		GUIState = null;
	}

	private void RestoreAndThenDestroyThis() {
		Destroy(gameObject);
	}
}
