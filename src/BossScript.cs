using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A boss in its fight: its health (lowered through BossHealthHelper: a tap on the boss hits it with
/// the pickaxe's damage) and its fight timer, which counts down on the frame loop when the boss's
/// data has one; running out of time fails the fight. The fight ends once, in a win or a failure,
/// and the boss then leaves.
/// </summary>
public class BossScript : MonoBehaviour
{
    public BossData BossDataObj;

    public int CurrentBossHealth;
    public int TotalBossHealth;

    public float CurrentBossTimer;
    public float TotalBossTimer;

    /// <summary>The health bar, filled to the share of health left.</summary>
    public Image HealthBar;

    /// <summary>Raised each frame the fight timer moves (wired to BossTimerHelper.CheckTimerValue).</summary>
    public UnityEvent OnTimerChanged = new UnityEvent();

    /// <summary>True once the fight has ended.</summary>
    protected bool HasEnded;

    /// <summary>Sets the boss up from its data: full health and a full fight timer.</summary>
    public virtual void StartBoss(BossData data)
    {
        BossDataObj = data;
        TotalBossHealth = CurrentBossHealth = data.TotalHealth;
        TotalBossTimer = CurrentBossTimer = data.TimerLimit;
        _DebugTakeDamage();
    }

    protected virtual void Update()
    {
        if (HasEnded || BossDataObj == null)
            return;
        // A tap is a press of the pointer on the boss's collider, seen through the Mob camera as boss mobs are.
        BossHealthHelper health = Input.GetMouseButtonDown(0) ? GetComponent<BossHealthHelper>() : null;
        if (health != null)
        {
            RaycastHit2D hit = Physics2D.Raycast(CameraController.GetCameraOfType(CameraController.CameraType.Mob).ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit && hit.transform == transform)
                health.DecrementBossHealth((int)Damage.CurrentDamage);
        }
        if (HasEnded || !BossDataObj.HasTimer || TotalBossTimer <= 0f)
            return;
        CurrentBossTimer = Mathf.Max(0f, CurrentBossTimer - Time.deltaTime);
        OnTimerChanged.Invoke();
        if (CurrentBossTimer <= 0f)
            EndBossFailure();
    }

    /// <summary>Shows the health now left on the health bar.</summary>
    public void _DebugTakeDamage()
    {
        if (HealthBar != null && TotalBossHealth > 0)
            HealthBar.fillAmount = (float)CurrentBossHealth / TotalBossHealth;
    }

    /// <summary>Ends the fight as a win: the boss's rewards are given.</summary>
    public void EndBossSuccess()
    {
        EndBoss(true);
    }

    /// <summary>Ends the fight as a failure: nothing is given.</summary>
    public void EndBossFailure()
    {
        EndBoss(false);
    }

    void EndBoss(bool success)
    {
        if (HasEnded)
            return;
        HasEnded = true;
        BossControllerNew.EndBoss(this, success);
        Destroy(gameObject);
    }
}
