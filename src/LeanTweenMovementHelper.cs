/*
 * Moves this object with LeanTween and invokes TweenCompleteCallback when a move finishes.
 * World-space moves keep their tween id, so a new move or destruction cancels the old one. The
 * RectTransform X and Y moves use TweenDuration and are not tracked, so they can overlap and are
 * not cancelled on destroy.
 */
using UnityEngine;
using UnityEngine.Events;

public class LeanTweenMovementHelper : MonoBehaviour 
{
    public float TweenDuration = 0.5F; //not used if it is being animated
    /// <summary>
    /// Holds -1 until the first world-space move starts.
    /// </summary>
    private int tweenID = -1;
    public LeanTweenType TweenEasing;
    public UnityEvent TweenCompleteCallback;

    public void OnTweenComplete()
    {
        if (TweenCompleteCallback != null)
        {
            TweenCompleteCallback.Invoke();
        }
    }

    public void MoveToPosition(Transform trans, float seconds)
    {
        MoveToPosition(trans.position, seconds);
    }
    
    public void MoveToPosition(Vector3 pos, float seconds)
    {
        // Cancelling first keeps two moves from pulling the object toward different points at the
        // same time.
        if (LeanTween.isTweening(tweenID))
        {
            LeanTween.cancel(tweenID);
        }

        tweenID = LeanTween.move(gameObject, pos, seconds).setEase(TweenEasing).setOnComplete(OnTweenComplete).id;
    }

    private void OnDestroy()
    {
        if (LeanTween.isTweening(tweenID))
        {
            LeanTween.cancel(tweenID);
        }
    }
    
    public void MoveRectTransformToXPos(float xlocation)
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        // Without a RectTransform on this object, the call does nothing.
        if (rectTransform)
        {
            LeanTween.moveX(rectTransform, xlocation, TweenDuration).setEase(TweenEasing).setOnComplete(OnTweenComplete);
        }
    }
    
    public void MoveRectTransformToYPos(float ylocation)
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        if (rectTransform)
        {
            LeanTween.moveY(rectTransform, ylocation, TweenDuration).setEase(TweenEasing).setOnComplete(OnTweenComplete);
        }
    }

}
