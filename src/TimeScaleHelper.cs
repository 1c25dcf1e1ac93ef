/*
 * Exposes TimeScaleController calls to UnityEvents, using Inspector-set target scales.
 */
using UnityEngine;

public class TimeScaleHelper : MonoBehaviour
{
    public float MinTimeScale;
    public float TimeScaleWhenSpeedUp;

    public void SetTimeScaleWithPickaxePower()
    {
        // The duration comes from the pickaxe power's current duration, read at call time.
        TimeScaleController.SetTimeScale(1, MinTimeScale, PickaxePowerController.CurrentDuration);
    }

    public void ResetTimeScale()
    {
        TimeScaleController.ResetTimeScale();
    }

    public void SpeedUpTime(float duration)
    {
        // Same as SetTimeScale but targets TimeScaleWhenSpeedUp instead of MinTimeScale.
        TimeScaleController.SetTimeScale(1, TimeScaleWhenSpeedUp, duration);
    }

    public void SetTimeScale(float duration)
    {
        TimeScaleController.SetTimeScale(1, MinTimeScale, duration);
    }
}
