using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One block in the "while you were away" reward: its icon, the count earned and its name.
/// </summary>
public class UIReturnRewardItem : MonoBehaviour
{
    public Image blockImage;
    public TextMeshProUGUI countText;
    public Localize blockTextLoc;
    /// <summary>Faded in when the item is drawn.</summary>
    public CanvasGroup alphaGroup;
}
