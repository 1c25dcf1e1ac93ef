/*
 * Holds inspector references to an icon, a localize component and a count text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SeasonProgressRewardItem : MonoBehaviour
{
    public Image icon;
    public I2.Loc.Localize rewardLoc;
    public TextMeshProUGUI countText;
}
