/*
 * Removes its own GameObject, at once or after a delay.
 */
using UnityEngine;

public class DestroyHelper : MonoBehaviour
{
    public void DelayDestroy(float secondsDelay)
    {
        Invoke("DestroyImmediately", secondsDelay);
    }

    public void DestroyImmediately()
    {
        Destroy(gameObject);
    }
}
