/*
 * Turns one camera type on or off through CameraController, and on destroy puts it back to the
 * enabled state it had at Start.
 */
using UnityEngine;

public class CameraHelper : MonoBehaviour
{
    public CameraController.CameraType cameraTypeToUse;
    private bool DefaultStateOfCamera;
    
    public void SetStateOfCamera(bool state)
    {
        CameraController.SetCameraState(cameraTypeToUse, state);
    }

    private void Start()
    {
        Camera cameraOfType = CameraController.GetCameraOfType(cameraTypeToUse);
        // Read once at Start, so any change made through SetStateOfCamera is undone in OnDestroy.
        DefaultStateOfCamera = cameraOfType.enabled;
    }

    private void OnDestroy()
    {
        CameraController.SetCameraState(cameraTypeToUse, DefaultStateOfCamera);
    }
}
