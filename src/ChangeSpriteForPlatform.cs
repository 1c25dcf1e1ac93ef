/*
 * On Awake, uses the Image on this GameObject when none is assigned and sets its sprite to
 * normalSprite; with no Image found it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteForPlatform : MonoBehaviour
{
    public Image targetImage;

    public Sprite normalSprite;
    public Sprite kongSprite;

    private void Awake()
    {
        if (null == targetImage)
        {
            targetImage = GetComponent<Image>();
        }

        UpdateImage();
    }

    private void UpdateImage()
    {
        if (null == targetImage)
        {
            return;
        }
        targetImage.sprite = normalSprite;
    }
}
