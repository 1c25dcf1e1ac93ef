/*
 * Lets UnityEvents start a timed or permanent status effect for a set source, or remove it.
 */
using UnityEngine;

public class StatusEffectHelper : MonoBehaviour
{
    public StatusSource statusSource;

    public void ApplyStatus(int seconds)
    {        
        // The integer seconds value is the effect's duration.
        StatusEffectController.SetStatusEffect(statusSource, seconds);
    }

    public void SetPermanentStatusEffect()
    {
        // A permanent effect is a duration of Mathf.Infinity; RemovePermanentStatusEffect ends it.
        StatusEffectController.SetStatusEffect(statusSource, Mathf.Infinity, false);
    }

    public void RemovePermanentStatusEffect()
    {
        StatusEffectController.RemoveStatusEffect(statusSource);
    }
}
