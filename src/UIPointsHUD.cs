using TMPro;
using UnityEngine;

/// <summary>
/// The HUD's floating texts ("+picks", "-5s", the reason an ability cannot be used): each shows
/// at a screen point (from the top left) and goes after its duration. The scene's one registers
/// itself as ResourceManager.GUI_pointsHUD.
/// </summary>
public class UIPointsHUD : MonoBehaviour
{
    public Color textColor = Color.white;
    public Color highlightColor = Color.yellow;

    void Awake()
    {
        ResourceManager.GUI_pointsHUD = this;
    }

    void OnDestroy()
    {
        if (ResourceManager.GUI_pointsHUD == this)
            ResourceManager.GUI_pointsHUD = null;
    }

    /// <summary>
    /// Shows the text at the screen point for the seconds given; a highlighted one is drawn in
    /// the highlight colour, a large one at twice the size.
    /// </summary>
    public void displayPickPlus(string text, bool isHighlighted, bool isLarge, Vector2 screenPosition, float duration)
    {
        GameObject floater = new GameObject("PickPlus");
        floater.transform.SetParent(transform, false);
        floater.transform.localPosition = new Vector3(screenPosition.x, -screenPosition.y, 0f);
        floater.transform.localScale = Vector3.one * (isLarge ? 2f : 1f);
        TextMeshProUGUI label = floater.AddComponent<TextMeshProUGUI>();
        label.text = text;
        label.color = isHighlighted ? highlightColor : textColor;
        Destroy(floater, duration);
    }
}
