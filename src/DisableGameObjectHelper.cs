using UnityEngine;

/// <summary>
/// This helps disable a gameobject, either right away or after a delay
/// </summary>

public class DisableGameObjectHelper : MonoBehaviour
{
    /// <summary>
    /// this is for when you don't need a delay
    /// </summary>

    public void DisableGameObject()
    {
        gameObject.SetActive(false);
    }
    
    public void DisableGameObjectDelay(float secondsDelay)
    {
        // Disabling the object before the delay ends stops the coroutine, so the object never gets
        // disabled.
        StartCoroutine(delayDisableGameObject(secondsDelay));
    }

    private System.Collections.IEnumerator delayDisableGameObject(float secondsDelay)
    {
        yield return new WaitForSeconds(secondsDelay);
        DisableGameObject();
    }
}
