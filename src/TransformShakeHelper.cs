/*
 * Jiggles a transform's local position with random offsets, using LeanTween value tweens only as
 * per-frame timers. One-shot shakes last 0.2 seconds, offset from the position at call time, and
 * end by snapping to InitialPosition. InitialPosition is captured at Start or by
 * ShakeOnceWithDynamicPosition. A continuous shake runs for the given duration unless
 * StopContinuousShake cancels it by its saved tween id.
 */
using UnityEngine;

public class TransformShakeHelper : MonoBehaviour
{
    public Transform TransformToShake;
    public Vector3 InitialPosition;
    public float ContinousShakeForce;

    /// <summary>
    /// Holds only the most recent continuous shake, so starting another loses the id of the earlier
    /// one.
    /// </summary>
    private int continuousShakeTweenID;

    public void ShakeOnce(float force)
    {
        // Captured by the update closure and reused every frame. Its z stays 0, so depth never
        // changes.
        Vector3 newPositionOffsetVector = new Vector3();

        // Offsets are added to the position at call time, not to InitialPosition.
        Vector3 startPosition = TransformToShake.localPosition;
        // Only the callbacks matter; the tweened value is never read.
        LeanTween.value(0f, 1f, 0.2f)
            .setOnUpdate((float value) =>
            {
                // Guards against the transform being destroyed while the tween runs.
                if (this.TransformToShake != null)
                {
                    Random.seed = System.DateTime.Now.Millisecond;
                    // Each axis is uniform in [-force, force]. Force 0.5 moves up to 0.5 units
                    // either way on x and y.
                    newPositionOffsetVector.x = Random.Range(-1f, 1f)* force;
                    newPositionOffsetVector.y = Random.Range(-1f, 1f)* force;

                    this.TransformToShake.localPosition = startPosition + newPositionOffsetVector;
                }
            })
            .setOnComplete(() => {
                // Ends at InitialPosition, which differs from startPosition if the transform moved
                // since that value was captured.
                RestorePosition();
            });
    }

    public void ShakeSideToSide(float force)
    {
        Vector3 newPositionOffsetVector = new Vector3();

        Vector3 startPosition = TransformToShake.localPosition;
        LeanTween.value(0f, 0f, 0.2f)
            .setOnUpdate((float value) =>
            {
                if (this.TransformToShake != null)
                {
                    // Only x moves. The x component of a point in the unit circle times force
                    // stays within [-force, force].
                    newPositionOffsetVector.x = (UnityEngine.Random.insideUnitCircle * force).x;

                    this.TransformToShake.localPosition = startPosition + newPositionOffsetVector;
                }
            })
            .setOnComplete(() => {
                RestorePosition();
            });
    }

    public void ShakeOnceWithDynamicPosition(float force)
    {
        // Re-capturing first makes the shake settle back where the transform is now.
        SetInitialPosition();
        ShakeOnce(force);
    }

    public void StartContinousShake(float durationToShake)
    {
        Vector3 startPosition = TransformToShake.localPosition;
        Vector3 newPositionOffsetVector = new Vector3();

        // ContinousShakeForce is read every frame, so changing it takes effect mid-shake. x and y
        // come from two separate circle samples.
        continuousShakeTweenID = LeanTween.value(0f, 0f, durationToShake)
            .setOnUpdate((float value) =>
            {
                newPositionOffsetVector.x = (UnityEngine.Random.insideUnitCircle * ContinousShakeForce).x;
                newPositionOffsetVector.y = (UnityEngine.Random.insideUnitCircle * ContinousShakeForce).y;

                if (this.TransformToShake != null)
                {
                    this.TransformToShake.localPosition = startPosition + newPositionOffsetVector;
                }
            })
            .uniqueId;
    }

    public void StopContinuousShake()
    {
        // Cancelling stops the updates where they are; nothing here moves the transform back.
        LeanTween.cancel(continuousShakeTweenID);
    }

    void Start()
    {
        // Sets the default rest position that one-shot shakes return to.
        SetInitialPosition();
    }

    private void SetInitialPosition()
    {
        InitialPosition = TransformToShake.localPosition;
    }

    private void RestorePosition()
    {
        if (InitialPosition != null && this.TransformToShake != null)
        {
            this.TransformToShake.localPosition = InitialPosition;
        }
    }
}
