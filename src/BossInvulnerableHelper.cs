using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Counts hits toward making the boss vulnerable.
/// </summary>
public class BossInvulnerableHelper : MonoBehaviour 
{
    public int HitsRequiredToMakeVulnerable;
    public BossHealthHelper BossHealthInstance;
    public UnityEvent OnVulnerableCallback;
    
    private int CurrentHits = 0;

    /// <summary>
    /// This adds one to the hits to be counted and if the hit requirements match, then it activates the OnVulnerableCallback
    /// </summary>

    public void RegisterHit()
    {
        CurrentHits += 1;
        
        // Uses >= rather than ==, so every hit past the requirement fires the callback again until
        // the count is reset.
        if (CurrentHits >= HitsRequiredToMakeVulnerable)
        {
            OnVulnerableCallback.Invoke();
        }
    }

    /// <summary>
    /// The parameter is passed straight into IsInvulnerable, so true means invulnerable.
    /// </summary>
    public void SetInvulnerableState(bool isInvulnerable)
    {
        BossHealthInstance.IsInvulnerable = isInvulnerable;
        
        //if they make it vulnerable, let's run the callback
        if (!isInvulnerable)
        {
            OnVulnerableCallback.Invoke();
        }
    }
    
    /// <summary>
    /// This resets back to 0 hits registered
    /// </summary>

    public void ResetCurrentHits()
    {
        CurrentHits = 0;
    }
}
