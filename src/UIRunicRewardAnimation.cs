using TMPro;

/// <summary>
/// The runic reward animation: the amount of runic just gained, with the runic sound; it closes
/// itself after a few seconds.
/// </summary>
public class UIRunicRewardAnimation : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UIRunicRewardAnimation";
    const float SecondsShown = 3f;

    public TextMeshProUGUI runicCountText;

    public void SetRunicCount(int count)
    {
        if (runicCountText != null)
            runicCountText.text = "+" + count;
        AudioManager.PlayRunicAdd();
        StopAllCoroutines();
        StartCoroutine(CoroutineUtility.SimpleTimer(SecondsShown, RemoveSelf));
    }
}
