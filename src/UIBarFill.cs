using UnityEngine;
using UnityEngine.UI;

/// <summary>A progress bar: its fill image shows a share from 0 (empty) to 1 (full).</summary>
public class UIBarFill : MonoBehaviour
{
    public Image fillImage;

    /// <summary>The share shown, 0 to 1.</summary>
    public float FillPercent { get; private set; }

    /// <summary>Fills the bar to the share given; values outside 0..1 are clamped.</summary>
    public void SetBarFillPercent(float percent)
    {
        FillPercent = Mathf.Clamp01(percent);
        if (fillImage != null)
            fillImage.fillAmount = FillPercent;
    }
}
