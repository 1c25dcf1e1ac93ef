/*
 * Each frame, sets a LayoutElement's preferred height from another rect's height plus 5, clamped
 * to minMaxHeight.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreferredHeightHelper : MonoBehaviour
{
    public LayoutElement layoutElement;

    public Vector2 minMaxHeight;
    public RectTransform listenRect;

    /// <summary>
    /// Reset runs in the editor when the component is added or reset. It fills in a LayoutElement
    /// from this object.
    /// </summary>
    private void Reset()
    {
        if (layoutElement == null)
        {
            layoutElement = transform.GetComponent<LayoutElement>();
        }
    }

    void Update()
    {
        float height = listenRect.sizeDelta.y;
        // minMaxHeight.x is the floor and .y the ceiling. With 50..300, a 120 rect gives 125, a
        // 400 rect gives 300, and a 10 rect gives 50.
        height = Mathf.Min(minMaxHeight.y, Mathf.Max(minMaxHeight.x, height + 5f));

        layoutElement.preferredHeight = height;
    }
}
