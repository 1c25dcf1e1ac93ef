using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The rabbit boss fights in phases: ending a phase brings it back at full health for the next,
/// after a short pause, and ending the last phase wins the fight.
/// </summary>
public class RabbitBossScript : BossScript
{
    public int TotalPhases = 3;
    public float PhaseTransitionSeconds = 1f;

    /// <summary>Raised as each phase ends.</summary>
    public UnityEvent OnPhaseEnd = new UnityEvent();

    private int currentPhase;

    /// <summary>Ends the current phase; the last one ends the fight as a win.</summary>
    public IEnumerator EndBossPhase()
    {
        if (HasEnded)
            yield break;
        currentPhase++;
        OnPhaseEnd.Invoke();
        if (currentPhase >= TotalPhases)
        {
            EndBossSuccess();
            yield break;
        }
        yield return new WaitForSeconds(PhaseTransitionSeconds);
        CurrentBossHealth = TotalBossHealth;
        _DebugTakeDamage();
    }
}
