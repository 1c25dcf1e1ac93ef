using UnityEngine;

/// <summary>
/// Screen checks on UI rectangles.
/// </summary>
public static class RectTransformExtensions
{
    /// <summary>
    /// True when all four corners of the rectangle fall on the screen as the camera sees them.
    /// </summary>
    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screen = new Rect(0f, 0f, Screen.width, Screen.height);
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        for (int i = 0; i < corners.Length; i++)
        {
            if (!screen.Contains(camera.WorldToScreenPoint(corners[i])))
                return false;
        }
        return true;
    }
}
