using TMPro;
using UnityEngine;

/// <summary>
/// A biome of the biome select screen: its name, locked or coming soon. A tap on an unlocked biome
/// switches mining to it and closes the menu; a locked one plays the error sound.
/// </summary>
public class UIBiomeButton : MonoBehaviour
{
    public Biomes biomeIndex;
    public BiomeData biomeData;
    public TextMeshProUGUI nameText;
    public GameObject lockedRoot;
    public GameObject comingSoonRoot;
    public GameObject currentRoot;

    public void Activate()
    {
        bool comingSoon = biomeData != null && biomeData.IsBiomeDisabled && biomeData.IsComingSoon;
        bool unlocked = !comingSoon && BiomeController.IsBiomeUnlocked(biomeIndex);
        if (nameText != null)
            nameText.text = biomeIndex.ToString();
        if (comingSoonRoot != null)
            comingSoonRoot.SetActive(comingSoon);
        if (lockedRoot != null)
            lockedRoot.SetActive(!unlocked && !comingSoon);
        if (currentRoot != null)
            currentRoot.SetActive(BiomeController.CurrentBiome != null && BiomeController.CurrentBiome.biomeLocation == biomeIndex);
    }

    public void Deactivate()
    {
    }

    public void OnClick()
    {
        bool comingSoon = biomeData != null && biomeData.IsBiomeDisabled;
        if (comingSoon || !BiomeController.IsBiomeUnlocked(biomeIndex))
        {
            AudioManager.Play(ResourceManager.AudioLabel.GenericError);
            return;
        }
        BiomeController.SetBiome(biomeIndex);
        if (UIScreenManager.Instance != null)
            UIScreenManager.Instance.BackToRoot();
    }
}
