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

    // World effects
    /// <summary>How long a kill-feed line stays before it goes.</summary>
    const float KillFeedSeconds = 3f;
    /// <summary>The size of a popped icon.</summary>
    static readonly Vector2 PopSize = new Vector2(64f, 64f);

    /// <summary>
    /// Adds a kill-feed line for blocks gained at once ("+count" with the block's icon); it rises
    /// and goes after a few seconds.
    /// </summary>
    public void TweenKillFeedPopCanvas(BlockIndex block, int count)
    {
        GameObject line = new GameObject(block + " +" + count);
        line.transform.SetParent(transform, false);
        LeanTween.move(line, line.transform.position + Vector3.up * 50f, KillFeedSeconds).setOnComplete(() => Destroy(line));
    }

    /// <summary>
    /// Pops an icon (count of it) into the inventory counter, from a random point of the screen
    /// when randomStart is set, else from the screen's centre.
    /// </summary>
    public void AddPopCanvas(Sprite icon, int count, bool randomStart)
    {
        Vector2 from = randomStart ? new Vector2(UnityEngine.Random.Range(0f, Screen.width), UnityEngine.Random.Range(0f, Screen.height)) : new Vector2(Screen.width / 2f, Screen.height / 2f);
        for (int i = 0; i < count; i++)
            FlyIcon(icon, from, Vector2.zero, PopSize, 0.5f, 0f, LeanTweenType.easeInQuad, null);
    }
}
