using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A boss's projectile: it flies toward its target through its move helper and reports each
/// collision through OnCollisionEnterCallback.
/// </summary>
public class ProjectileScript : MonoBehaviour
{
    public BossScript BossInstance;
    public MoveTowardsGameObjectHelper MoveTowardsHelperInstance;
    public Collider thisCollider;
    public UnityEvent OnCollisionEnterCallback = new UnityEvent();

    private void OnCollisionEnter(Collision collision)
    {
        OnCollisionEnterCallback.Invoke();
    }
}
