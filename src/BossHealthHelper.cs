using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Inspector-wired relay between damage sources and the boss, firing hit, first-hit, threshold and
/// death events.
/// </summary>
public class BossHealthHelper : MonoBehaviour 
{
    public BossScript BossScriptInstance;
    public bool IsInvulnerable;
    public bool AlwaysCheckHealthEvents;
    public bool HasDeathBeenCalled;
    private bool HasBeenHit;

    public UnityEvent OnInvulnerableHitCallback;
    public UnityEvent OnHitCallback;
    public UnityEvent OnFirstHitCallback;
    public UnityEvent DeathCallback;

    [System.Serializable]
    public struct BossHealthPercentEvent
    {
        public float percent;
        public UnityEvent healthEvent;
    }

    public BossHealthPercentEvent[] HealthEvents;

    /// <summary>
    /// Starts at full health (1.0) so the first check can fire any threshold below 100%.
    /// </summary>
    private float m_LastHealthThreshold = 1f;
    
    public void DecrementBossHealth(int value)
    {
        if (IsInvulnerable)
        {
            // Invulnerable hits fire only this event; health, thresholds and first-hit state are
            // left untouched.
            OnInvulnerableHitCallback.Invoke();
            return;
        }

        if (!HasBeenHit)
        {
            HasBeenHit = true;
            OnFirstHitCallback.Invoke();
        }

        BossScriptInstance.CurrentBossHealth -= value;
        OnHitCallback.Invoke();

        BossScriptInstance._DebugTakeDamage();
        
        // Thresholds run before the death check, so a killing blow still fires every percent event
        // it crossed.
        CheckForHealthEvents();
        
        // The flag keeps repeated hits at or below zero from firing the death event more than
        // once.
        if (BossScriptInstance.CurrentBossHealth <= 0 && !HasDeathBeenCalled)
        {
            HasDeathBeenCalled = true;
            DeathCallback.Invoke();
        }
    }
    
    public void SetBossHealth(int value)
    {
        BossScriptInstance.CurrentBossHealth = value;
        BossScriptInstance._DebugTakeDamage();
    }

    public void IncrementBossHealth(int value)
    {
        // Healing raises the last threshold too, so events above the new level can fire again on a
        // later drop.
        BossScriptInstance.CurrentBossHealth += value;
        BossScriptInstance._DebugTakeDamage();
        
        CheckForHealthEvents();
    }

    /// <summary>
    /// This function ignores IsInvulnerable check (but still triggers OnHitCallback for any vfx).
    /// NOTE: This will cause the BossScript Health Bar to jump to the new value.
    /// Example Use: Great for when you want a boss to do damage to itself through a non-damageable source.
    /// </summary>
    /// <param name="value"></param>
    public void HitBossThruInvuln(int value)
    {
        BossScriptInstance.CurrentBossHealth -= value;
        OnHitCallback.Invoke();
        BossScriptInstance._DebugTakeDamage();
        
        // The same flag as DecrementBossHealth, so the death event fires once whichever hit kills.
        if (BossScriptInstance.CurrentBossHealth <= 0 && !HasDeathBeenCalled)
        {
            HasDeathBeenCalled = true;
            DeathCallback.Invoke();
        }
        
        //prevent changes in BossScript Health Bar so that it doesn't jump. Just keep this for what the new end result should be
        if (AlwaysCheckHealthEvents)
        {
            CheckForHealthEvents(); //if we just want to always fire the events during this no matter what
        }
        else //this will do nothing if the events return to the state they were if hit through IsInvulnerable is false
        {
            int totalBossHealth = BossScriptInstance.TotalBossHealth;
            float healthPercentage = (float) BossScriptInstance.CurrentBossHealth / totalBossHealth;

            // Moving the threshold without firing events means thresholds crossed by this hit are
            // never fired later.
            m_LastHealthThreshold = healthPercentage;
        }
    }
    
    /// <summary>
    /// Fires each event whose percent lies in the open band between the last and current health, or
    /// matches the current one. Example: last 0.8, now 0.45 fires 0.75 and 0.5 but not 0.8.
    /// </summary>
    private void CheckForHealthEvents()
    {
        // A TotalBossHealth of zero gives infinity or NaN, and then no band test passes.
        float healthPercentage = (float)BossScriptInstance.CurrentBossHealth / BossScriptInstance.TotalBossHealth;
        foreach (var healthEvent in HealthEvents)
        {
            if (Mathf.Approximately(healthEvent.percent, healthPercentage) ||
                healthEvent.percent > healthPercentage && healthEvent.percent < m_LastHealthThreshold)
            {
                healthEvent.healthEvent?.Invoke();
            }
        }
        m_LastHealthThreshold = healthPercentage;
    }
}
