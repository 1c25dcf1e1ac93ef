using System;
using UnityEngine;

/// <summary>
/// Flies block icons across the HUD to the inventory: an icon moves from one point to another
/// over its time, then calls back. It registers itself with ResourceManager.
/// </summary>
public class UIInventoryPop : MonoBehaviour
{
    void Awake()
    {
        ResourceManager.inventoryPop = this;
    }

    /// <summary>Flies an icon of the given size from one point to another, then calls onComplete.</summary>
    public void TweenFromToCanvas(Sprite icon, Vector2 from, Vector2 to, Vector2 size, float time, float delay, LeanTweenType ease, bool fade, Action onComplete)
    {
        FlyIcon(icon, from, to, size, time, delay, ease, onComplete);
    }

    /// <summary>Flies an icon from the rect's position into the inventory counter.</summary>
    public void TweenIntoPopCanvas(Sprite icon, Rect from, float time, float delay, LeanTweenType ease)
    {
        FlyIcon(icon, from.position, Vector2.zero, from.size, time, delay, ease, null);
    }

    void FlyIcon(Sprite icon, Vector2 from, Vector2 to, Vector2 size, float time, float delay, LeanTweenType ease, Action onComplete)
    {
        GameObject flyingIcon = new GameObject(icon != null ? icon.name : "Icon");
        flyingIcon.transform.SetParent(transform, false);
        flyingIcon.transform.localPosition = from;
        flyingIcon.transform.localScale = new Vector3(size.x, size.y, 1f);
        LeanTween.move(flyingIcon, to, time).setDelay(delay).setEase(ease).setOnComplete(() =>
        {
            Destroy(flyingIcon);
            onComplete?.Invoke();
        });
    }
}
