using UnityEngine;

public class OcelotActivated : MonoBehaviour
{
    public const float OcelotCritDuration = 15.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Buff and self-destroy share OcelotCritDuration so the object lives exactly as long as
        // the buff.
        StatusEffectController.SetStatusEffect(StatusSource.OcelotCritBuff, OcelotCritDuration, true);
        Object.Destroy(gameObject, OcelotCritDuration);
    }
}
