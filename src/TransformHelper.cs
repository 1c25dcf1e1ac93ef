/*
 * Lets UnityEvents set a transform's uniform scale and restore the scale it had at Start.
 */
using UnityEngine;

public class TransformHelper : MonoBehaviour
{
    public Transform TransformInstance;
    private Vector3 originalScale;

    void Start()
    {
        // Captured once, so ResetScale returns here even after many SetScale calls.
        originalScale = TransformInstance.localScale;
    }

    public void SetScale(float value)
    {
        TransformInstance.localScale = new Vector3(value, value, value);
    }

    public void ResetScale()
    {
        // Before Start has run, this would apply Vector3.zero.
        TransformInstance.localScale = originalScale;
    }
}
