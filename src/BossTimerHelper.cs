/*
 * Fires UnityEvents when the boss timer's remaining fraction passes set percent marks.
 * CheckTimerValue must be called after each timer change, because it compares the new fraction
 * with the one saved on the previous call.
 */
using UnityEngine;
using UnityEngine.Events;

public class BossTimerHelper : MonoBehaviour 
{
    public BossScript BossScriptInstance;

    [System.Serializable]
    public struct BossTimerPercentEvent
    {
        public float percent;
        public UnityEvent timerEvent;
    }

    public BossTimerPercentEvent[] TimerEvents;

    private float m_LastTimerThreshold = 1f;

    public void CheckTimerValue()
    {
        float timerPercentage = BossScriptInstance.CurrentBossTimer / BossScriptInstance.TotalBossTimer;
        foreach (var timerEvent in TimerEvents)
        {
            // An event fires on a near-exact match, or when its mark lies strictly between the new
            // and previous fractions. Dropping from 0.8 to 0.4 fires a 0.5 mark, but rising from
            // 0.4 to 0.8 fires none.
            if (Mathf.Approximately(timerEvent.percent, timerPercentage) ||
                timerEvent.percent > timerPercentage && timerEvent.percent < m_LastTimerThreshold)
            {
                timerEvent.timerEvent?.Invoke();
            }
        }
        m_LastTimerThreshold = timerPercentage;
    }
}
