/*
 * Invokes CallbackHit when the object's collider is clicked.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnMouseDownHelper : MonoBehaviour
{
    public UnityEvent CallbackHit;
    public void OnMouseDown()
    {
        CallbackHit.Invoke();
    }
}
