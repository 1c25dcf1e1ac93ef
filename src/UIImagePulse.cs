using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon that pulses in the middle of the screen when something special is found. It
/// registers itself as ResourceManager.imagePulse.
/// </summary>
public class UIImagePulse : MonoBehaviour
{
    const float SecondsShown = 1.5f;

    public Image pulseImage;

    void Awake()
    {
        ResourceManager.imagePulse = this;
    }

    /// <summary>Shows the sprite, after the delay in seconds, for a moment.</summary>
    public void ShowIndicatorSprite(Sprite sprite, int delaySeconds = 0)
    {
        StartCoroutine(Pulse(sprite, delaySeconds));
    }

    IEnumerator Pulse(Sprite sprite, int delaySeconds)
    {
        if (delaySeconds > 0)
            yield return new WaitForSeconds(delaySeconds);
        pulseImage.sprite = sprite;
        pulseImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(SecondsShown);
        pulseImage.gameObject.SetActive(false);
    }

    // store
    /// <summary>Shows the texture as the pulsing icon.</summary>
    public void showIndicator(Texture2D texture)
    {
        ShowIndicatorSprite(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
    }
}
