/*
 * Applies an impulse explosion force to a Rigidbody from a chosen point when a UnityEvent calls
 * it.
 */
using UnityEngine;

public class RigidBodyExplosionHelper : MonoBehaviour
{
    public Transform LocationOfExplosion;
    public Rigidbody RigidBodyInstance;
    public float ExplosionForce;
    public float ExplosionRadius = 1f;

    void Start()
    {
        if (RigidBodyInstance == null)
        {
            // Falls back to a Rigidbody on this GameObject when none was assigned.
            RigidBodyInstance = gameObject.GetComponent<Rigidbody>();
        }
    }

    public void SummonExplosionAtPoint()
    {
        // Upwards modifier 0 pushes purely away from LocationOfExplosion. Impulse mode applies the
        // force at once, taking mass into account.
        RigidBodyInstance.AddExplosionForce(ExplosionForce, LocationOfExplosion.position, ExplosionRadius, 0, ForceMode.Impulse);
    }
}
