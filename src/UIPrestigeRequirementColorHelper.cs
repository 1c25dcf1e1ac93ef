using TMPro;
using UnityEngine;

/// <summary>
/// Colours a prestige requirement's text: metColor once the requirement (the biome or the pickaxe
/// a prestige asks for) is met, else unmetColor. The prestige tab calls OnEnable on each activation.
/// </summary>
public class UIPrestigeRequirementColorHelper : MonoBehaviour
{
    public enum Requirement
    {
        Biome,
        Pickaxe
    }

    public Requirement requirement;
    public TMP_Text text;
    public Color metColor = Color.green;
    public Color unmetColor = Color.red;

    public void OnEnable()
    {
        if (text == null)
            return;
        text.color = IsMet() ? metColor : unmetColor;
    }

    bool IsMet()
    {
        if (requirement == Requirement.Pickaxe)
            return PickaxeController.IsUnlocked(PrestigeController.RequiredPickaxe());
        BiomeData biome = BiomeController.GetPrestigeRequirement();
        return biome != null && BiomeController.IsBiomeUnlocked(biome.biomeType);
    }
}
