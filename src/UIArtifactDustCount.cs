/*
 * Mirrors ArtifactDust.UIstring into targetText, refreshing on CurrencyUpdated while the component
 * is enabled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIArtifactDustCount : MonoBehaviour
{
    public TextMeshProUGUI targetText;

    private void OnEnable()
    {
        // Refreshes once after subscribing, so the text is correct as soon as the component is
        // enabled.
        ArtifactDust.CurrencyUpdated += UpdateArtifactDust;
        UpdateArtifactDust();
    }

    private void OnDisable()
    {
        ArtifactDust.CurrencyUpdated -= UpdateArtifactDust;
    }

    private void UpdateArtifactDust()
    {
        if (null == targetText)
        {
            return;
        }

        targetText.text = ArtifactDust.UIstring;
    }
}
