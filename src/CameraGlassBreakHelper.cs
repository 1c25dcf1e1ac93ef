/*
 * Shows a broken-glass camera filter for a set time. BreakForADuration enables the filter and
 * starts a coroutine that plays a sound, sets the break amount, waits, and then tweens the amount
 * back to zero over half a second.
 */
using UnityEngine;

public class CameraGlassBreakHelper : MonoBehaviour 
{
    public float ValueForBroken;
    public CameraFilterPack_TV_BrokenGlass CameraFilterInstance;
    public AudioClip GlassBreak;

    public void BreakForADuration(float seconds)
    {
        CameraFilterInstance.enabled = true;
        StartCoroutine(breakForADuration(seconds));
    }

    private System.Collections.IEnumerator breakForADuration(float seconds)
    {
        AudioManager.Play(GlassBreak);
        CameraFilterInstance.Broken_Big = ValueForBroken;
        yield return new WaitForSeconds(seconds);
        LeanTween.value(ValueForBroken, 0, 0.5f).setOnUpdate((float value) =>
        {
            // The tween runs apart from this object, so its callback checks that the filter still
            // exists before writing to it.
            if (CameraFilterInstance != null)
            {
                CameraFilterInstance.Broken_Big = value;
            }
        });
    }

    /// <summary>
    /// The tween only brings the amount to zero and leaves the filter enabled, so turning the
    /// filter off happens here.
    /// </summary>
    private void OnDestroy()
    {
        if (CameraFilterInstance != null)
        {
            CameraFilterInstance.enabled = false; //fixes issue where camera is still broken somwhere else
            CameraFilterInstance.Broken_Big = 0;
        }
    }
}
