/*
 * Shows one weighted buff in the UI: SetData stores the buff and redraws its sprite, signed
 * amount, localized stat and rarity names and rarity colors. A tap passes this component to any
 * OnBuffSelected listener.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class BuffDisplay : MonoBehaviour
{
    public Action<BuffDisplay> OnBuffSelected;

    public Image buffImage;
    public Image sunburstBackgroundImage;
    public Localize buffName;
    public Localize buffRarityName;
    public TextMeshProUGUI buffAmount;
    public TextMeshProUGUI buffRarityText;

    public WeightedBuffStatusEffect currentWeightedBuffStatusEffect;

    public void SetData(WeightedBuffStatusEffect weightedBuffStatusEffect)
    {
        currentWeightedBuffStatusEffect = weightedBuffStatusEffect;
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        buffImage.sprite = currentWeightedBuffStatusEffect.buffSprite;

        // The sign is "+" unless the stat's config asks for a negative display; with no config it
        // stays "+".
        string numberTextToShow = "+";
        StatController.StatConfig statConfig = StatController.GetStatConfigForStat(currentWeightedBuffStatusEffect.statToAffect);
        if (statConfig != null && statConfig.showUpNegative == true)
        {
            numberTextToShow = "-";
        }

        // Only a config with isPercent false prints the raw number. A missing config falls to the
        // percent branch, where 0.05 prints as five percent in the current culture's "P" format.
        if (statConfig != null && statConfig.isPercent == false)
        {
            buffAmount.text = numberTextToShow + currentWeightedBuffStatusEffect.amountToAffect.ToString();
        }
        else
        {
            double percentValue = currentWeightedBuffStatusEffect.amountToAffect;
            buffAmount.text = numberTextToShow + percentValue.ToString("P");
        }


        // The rarity labels are optional and set only when both are assigned.
        if (buffRarityName && buffRarityText)
        {
            buffRarityName.SetTerm(Localizer.GetTermKey(currentWeightedBuffStatusEffect.rarity));
            buffRarityText.color = ResourceManager.GetColorForRarity(currentWeightedBuffStatusEffect.rarity);
        }
        buffName.SetTerm(Localizer.GetTermKey(currentWeightedBuffStatusEffect.statToAffect));

        sunburstBackgroundImage.color = ResourceManager.GetColorForRarity(currentWeightedBuffStatusEffect.rarity);
    }

    public void WhenTapped()
    {
        if (OnBuffSelected != null)
        {
            OnBuffSelected(this);
        }
    }
}
