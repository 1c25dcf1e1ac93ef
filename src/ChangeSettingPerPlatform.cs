/*
 * Sets a camera's field of view at Awake and again on each UpdateChange call, either instantly or
 * through a half-second LeanTween when ShouldAnimate is set.
 */
using UnityEngine;

/// <summary>
/// Applies a per-platform camera field of view; only the Steam flag is read, the
/// others have no effect.
/// </summary>
public class ChangeSettingPerPlatform : MonoBehaviour
{
    public Camera CameraInstance;
    public float FieldOfView;
    public bool activeIOS;
    public bool activeGooglePlay;
    public bool activeAmazon;
    public bool activeWinPhone;
    public bool activeWebFB;
    public bool activeWebKong;
    public bool activeSteam;
    public bool activeDiscord;
    public bool ShouldAnimate;

    void Awake()
    {
        ApplyChange();
    }

    public void UpdateChange()
    {
        ApplyChange();
    }

    private void ApplyChange()
    {
        if (activeSteam)
        {
            UpdateCameraFoV();
        }
    }

    private void UpdateCameraFoV()
    {
        // With no camera assigned, the call does nothing instead of throwing.
        if (CameraInstance == null)
        {
            return;
        }

        if (ShouldAnimate)
        {
            // The tween starts from the camera's current field of view, so a later call eases on
            // from wherever the last one left it. The callback checks the camera again because the
            // tween can outlive it.
            LeanTween.value(CameraInstance.fieldOfView, FieldOfView, 0.5f).setOnUpdate((float value) =>
            {
                if (CameraInstance != null)
                {
                    CameraInstance.fieldOfView = value;
                }
            });
        }
        else
        {
            CameraInstance.fieldOfView = FieldOfView;
        }
    }
}
