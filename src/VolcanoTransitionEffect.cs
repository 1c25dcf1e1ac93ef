/*
 * On start, shakes the camera once and plays a rumble clip and then a transition clip through
 * AudioManager.
 */
using UnityEngine;

public class VolcanoTransitionEffect : MonoBehaviour {

    public AudioClip VolcanoRumble;
    public AudioClip VolcanoTransition;

    void Start()
   {
    EZCameraShake.CameraShaker.Instance.ShakeOnce(1f, 10f, 1.5f, 1f, new Vector3(0.4f, 0.15f, 0f), new Vector3(0f, 0f, 0f));
    AudioManager.Play(VolcanoRumble, 0);
    AudioManager.Play(VolcanoTransition, 1.3f);
   }
}
