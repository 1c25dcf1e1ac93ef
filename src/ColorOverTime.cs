using UnityEngine;
using TMPro;

public class ColorOverTime : MonoBehaviour
{
    public Color startColor;
    public Color endColor;
    public float rate;
    public TextMeshProUGUI textComponent;

    void Update()
    {
        // Lerps between startColor and endColor at a rate defined by the PingPong function
        textComponent.color = Color.Lerp(startColor, endColor, Mathf.PingPong(Time.time, rate));
    }
}
