/*
 * Switches between the main camera and a scene camera with the Transition singleton's camera
 * effect. Each entry point looks up the main camera through CameraController on first use. The
 * delayed variants wait in a coroutine and then take the same path as the immediate ones.
 */
using entropedia.VideoTransitionEffects;
using UnityEngine;

public class CameraTransitionHelper : MonoBehaviour
{
    public Camera SceneCameraToTransitionTo;
    private Camera MainCamera;

    /// <summary>
    /// These depths are stored but never restored.
    /// </summary>
    private float OriginalMainCameraDepth;
    private float OriginalTransitionCameraDepth;

    private void Start()
    {
        if (MainCamera == null)
        {
            GetMainCamera();
        }
        
        OriginalMainCameraDepth = MainCamera.depth;
        OriginalTransitionCameraDepth = SceneCameraToTransitionTo.depth;
    }

    public void TransitionToNewCamera()
    {
        if (MainCamera == null)
        {
            GetMainCamera();
        }

        // The argument order sets the direction, from the main camera to the scene camera;
        // _transitionToMainCamera passes them the other way round.
        Transition.Instance.CameraTransition(MainCamera, SceneCameraToTransitionTo);
    }

    public void TransitionToMainCamera()
    {
        _transitionToMainCamera(false);
    }
    
    public void TransitionToMainCameraWithWipe()
    {
        _transitionToMainCamera(true);
    }

    public void TransitionToMainCameraWithDelay(float secondsToWait)
    {
        StartCoroutine(transitionToMainCameraWithDelay(secondsToWait, false));
    }

    public void TransitionToMainCameraWithDelayAndWipe(float secondsToWait)
    {
        StartCoroutine(transitionToMainCameraWithDelay(secondsToWait, true));
    }

    private System.Collections.IEnumerator transitionToMainCameraWithDelay(float secondsToWait, bool useTransition)
    {
        yield return new WaitForSeconds(secondsToWait);
        _transitionToMainCamera(useTransition);
    }

    /// <summary>
    /// The main camera is always enabled. With useTransition false, no effect runs and the scene
    /// camera's state is not touched here.
    /// </summary>
    public void _transitionToMainCamera(bool useTransition)
    {
        if (MainCamera == null)
        {
            GetMainCamera();
        }

        MainCamera.enabled = true;
        
        if (useTransition)
        {
            Transition.Instance.CameraTransition(SceneCameraToTransitionTo, MainCamera);
        }
    }

    public void GetMainCamera()
    {
        MainCamera = CameraController.GetCameraOfType(CameraController.CameraType.Main);
    }
}
