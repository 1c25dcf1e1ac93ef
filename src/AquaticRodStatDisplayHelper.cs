/*
 * Shows a localized label and the saved level of one fishing rod part, read once when the
 * component starts.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class AquaticRodStatDisplayHelper : MonoBehaviour
{
    public AquaticController.FishRodPart partToTrack;
    public TextMeshProUGUI levelText;
    public string term;

    void Start()
    {
        int level = GameData.fishRodLevelArray[(int)partToTrack];
        levelText.text = ScriptLocalization.Get(term) + ": " + level;
    }
}
