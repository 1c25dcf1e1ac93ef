/*
 * Passes the tag of anything that collides with this object, or enters its trigger, to StringEvent
 * listeners, with a separate event for each kind of contact.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColliderHelper : MonoBehaviour
{
    public StringEvent OnCollisionWithTag;
    public StringEvent OnTriggerWithTag;

    private void OnCollisionEnter(Collision collision)
    {
        OnCollisionWithTag.Invoke(collision.collider.tag);
    }
    
    private void OnTriggerEnter(Collider other)
    {
        OnTriggerWithTag.Invoke(other.tag);
    }
}
