using UnityEngine;

/// <summary>Turns a UI element's rectangle into the tween proxy LeanTween animates.</summary>
public static class UGUItoLeanTween
{
    /// <summary>The element's position and size, fully opaque.</summary>
    public static LTRect RectTransformToLTRect(RectTransform rectTransform)
    {
        Rect rect = rectTransform.rect;
        return new LTRect(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y, rect.width, rect.height);
    }
}
