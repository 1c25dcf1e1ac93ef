/*
 * Shakes the camera with random z rotation while a quake flag is set, then eases it back to
 * upright. Quakes start from earthquake or TNT calls with a duration, or from the pickaxe power
 * fire shake toggle. They stop when pickaxe power leaves the Active state. A main camera registers
 * itself as ResourceManager.camAnimation on Start and puts the previous one back when disabled or
 * destroyed. The camera also keeps its x position at the offset for the current aspect ratio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cameraAnimation : MonoBehaviour
{
    private bool quakeOn;

    public bool isMainCamera = true;

    private Transform camTransform;

    /// <summary>
    /// Holds the camAnimation that was registered before this one, put back in OnDisable and
    /// OnDestroy. It stays null for cameras that are not the main camera.
    /// </summary>
    private cameraAnimation originalReference;

    private void Awake()
    {
        camTransform = transform;
    }

    private void Start()
    {
        UpdateMainCamera();
        UpdateCameraOffset();
        PickaxePowerController.PickaxePowerEvent += CheckPickaxePower;
        GUIextensions.ScreenRescaled += UpdateCameraOffset;
    }

    private void OnDestroy()
    {
        if (originalReference != null)
        {
            ResourceManager.camAnimation = originalReference;
        }
        PickaxePowerController.PickaxePowerEvent -= CheckPickaxePower;
        GUIextensions.ScreenRescaled -= UpdateCameraOffset;
    }

    private void OnDisable()
    {
        if (originalReference != null)
        {
            ResourceManager.camAnimation = originalReference;
        }
    }

    void Update()
    {
        if (quakeOn)
        {
            // Euler z is reported from 0 to 360, so 350 to 355 is a tilt of 5 to 10 degrees one
            // way and 10 to 15 the other way. These bands push the rotation back toward zero, and
            // any other angle gets a random nudge in either direction.
            if (camTransform.localEulerAngles.z > 350 && camTransform.localEulerAngles.z < 355)
            {
                // The step is scaled by deltaTime times 50, so a roll of 1 to 2 turns at 50 to 100
                // degrees per second whatever the frame rate.
                camTransform.Rotate(new Vector3(0, 0, Random.Range(1f, 2f)) * Time.deltaTime * 50);
            }
            else if (camTransform.localEulerAngles.z > 10 && camTransform.localEulerAngles.z < 15)
            {
                camTransform.Rotate(new Vector3(0, 0, Random.Range(-2f, -1f)) * Time.deltaTime * 50);
            }
            else
            {
                camTransform.Rotate(new Vector3(0, 0, Random.Range(-2f, 2f)) * Time.deltaTime * 50);
            }
        }
    }

    private void CheckPickaxePower(PickaxePowerController.PowerState powerState)
    {
        if (powerState != PickaxePowerController.PowerState.Active)
        {
            quakeOn = false;
        }
    }

    public void earthQuake(float duration)
    {
        // A call made while a quake is running is ignored and does not extend it.
        if (!quakeOn)
        {
            quakeOn = true;
            StartCoroutine(endQuake(duration, 0.2f));
        }
    }

    public void pickaxePowerFireShake(bool turnOn)
    {
        quakeOn = turnOn;
    }

    /// <summary>
    /// Unlike the timed calls, this always starts an ease back, even when no quake was running.
    /// </summary>
    public void EndQuake()
    {
        pickaxePowerFireShake(false);
        StartCoroutine(endQuake(0.2f, 0.2f));
    }

    public void TNTQuake(float duration, float easeBackTime)
    {
        if (!quakeOn)
        {
            quakeOn = true;
            StartCoroutine(endQuake(duration, easeBackTime));
        }
    }

    private void UpdateCameraOffset()
    {
        transform.position = new Vector3(GUIextensions.CamXOffsets[GUIextensions.CurrentAspectRatio], transform.position.y, transform.position.z);
    }

    private IEnumerator endQuake(float secTillEnd, float easeBackTime = 0.2f)
    {
        Vector3 easedAngles = new Vector3(0, 0, 0);

        yield return new WaitForSeconds(secTillEnd);
        quakeOn = false;

        yield return new WaitForEndOfFrame();

        float zLerp = camTransform.localEulerAngles.z;
        
        // t grows by deltaTime / easeBackTime, so easing back takes about easeBackTime seconds;
        // for example, 0.2 gives about 0.2 s.
        for (float t = 0; t < 1; t += Time.deltaTime / easeBackTime)
        {
            // Reset z axis to rotate back to straight up
            easedAngles.z = Mathf.LerpAngle(zLerp, 0, t);
            camTransform.localEulerAngles = easedAngles;
            yield return new WaitForEndOfFrame();
        }

        camTransform.rotation = Quaternion.identity;
    }

    private void UpdateMainCamera()
    {
        if (isMainCamera)
        {
            originalReference = ResourceManager.camAnimation;
            ResourceManager.camAnimation = this;
        }
    }
}
