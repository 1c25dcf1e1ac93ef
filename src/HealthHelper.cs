using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Health of a small breakable object (such as a shard): hits lower it, and at zero the death
/// callback fires once and the object is destroyed.
/// </summary>
public class HealthHelper : MonoBehaviour
{
    public int TotalHealth = 1;
    public UnityEvent DeathCallback = new UnityEvent();

    private int currentHealth;
    private bool isDead;

    private void Awake()
    {
        currentHealth = TotalHealth;
    }

    /// <summary>Lowers the health; at zero the object dies.</summary>
    public void DecrementHealth(int value)
    {
        if (isDead)
            return;
        currentHealth -= value;
        if (currentHealth <= 0)
        {
            isDead = true;
            DeathCallback.Invoke();
            Destroy(gameObject);
        }
    }
}
