// Stand-in for LeanTween (global LeanTween), the part on UI graphics: alpha(RectTransform) fades the
// colour alpha of the UnityEngine.UI Graphic (Image, Text ...) on that RectTransform.
using UnityEngine;
using UnityEngine.UI;

public static partial class LeanTween
{
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        return Add(rectTransform, () =>
        {
            Graphic g = rectTransform.GetComponent<Graphic>();
            return One(g != null ? g.color.a : 1f);
        }, One(to), time, v =>
        {
            Graphic g = rectTransform.GetComponent<Graphic>();
            if (g == null) return;
            Color c = g.color;
            c.a = v.x;
            g.color = c;
        });
    }
}
