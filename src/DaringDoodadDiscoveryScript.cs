/*
 * Awake stores each instance in a static field, so the static ShowEffect can pulse that instance's
 * sprite and play its clip.
 */
using UnityEngine;

public class DaringDoodadDiscoveryScript : MonoBehaviour
{
    public Sprite DaringDoodadSprite;
    public AudioClip OnEffectStart;
    public static DaringDoodadDiscoveryScript Instance;

    private void Awake()
    {
        Instance = this;
    }

    public static void ShowEffect()
    {
        ResourceManager.imagePulse.ShowIndicatorSprite(Instance.DaringDoodadSprite, 0);
        AudioManager.Play(Instance.OnEffectStart);
    }
}
