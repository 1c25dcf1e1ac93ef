using System.Collections;
using UnityEngine;

/// <summary>Shakes its transform for a short time, then puts it back where it was.</summary>
public class CameraShakeHelper : MonoBehaviour
{
    public float ShakeDuration = 0.3f;
    public float ShakeMagnitude = 0.1f;

    private Coroutine shaking;
    private Vector3 restPosition;

    /// <summary>Starts a shake; a shake already running starts over from the rest position.</summary>
    public void StartShake()
    {
        if (shaking != null)
        {
            StopCoroutine(shaking);
            transform.localPosition = restPosition;
        }
        shaking = StartCoroutine(Shake());
    }

    private IEnumerator Shake()
    {
        restPosition = transform.localPosition;
        float elapsed = 0f;
        while (elapsed < ShakeDuration)
        {
            transform.localPosition = restPosition + (Vector3)(Random.insideUnitCircle * ShakeMagnitude);
            elapsed += Time.deltaTime;
            yield return null;
        }
        transform.localPosition = restPosition;
        shaking = null;
    }
}
