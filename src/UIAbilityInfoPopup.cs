using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup of one ability opened from the ability menu (UIAbilityButtonv3): its icon, name,
/// description, level and the copies toward the next level, and its stat lines: each stat of its
/// level table now and at the next level, then its cooldown. The upgrade button spends the copies
/// for a level when there are enough; the equip button sends the menu into its replacing state
/// so that the next slot tapped takes this ability.
/// </summary>
public class UIAbilityInfoPopup : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "AbilityInfoPopup";

    public Image icon;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI quantityText;
    public GameObject upgradeButtonRoot;
    public GameObject equipButtonRoot;
    /// <summary>The popup's stat lines; those left over are blanked.</summary>
    public AbilityStatLine[] statLines = new AbilityStatLine[0];

    public Ability targetAbility;
    public UIAbilityTab parentTab;

    public void UpdateView()
    {
        if (targetAbility == null)
            return;

        if (icon != null)
            icon.sprite = targetAbility.AbilityIcon;
        if (nameText != null)
            nameText.text = targetAbility.AbilityName;
        if (descriptionText != null)
            descriptionText.text = targetAbility.AbilityDescription;
        if (levelText != null)
            levelText.text = targetAbility.IsUnlocked() ? targetAbility.Level + "/" + targetAbility.MaxLevel : ScriptLocalization.Get(Ability.FAIL_LOCKED_TERM);
        if (quantityText != null)
            quantityText.text = targetAbility.IsMaxLevel() ? string.Empty : targetAbility.Quantity + "/" + targetAbility.NextLevelQuantityCost;
        if (upgradeButtonRoot != null)
            upgradeButtonRoot.SetActive(targetAbility.CanUpgrade());
        if (equipButtonRoot != null)
            equipButtonRoot.SetActive(targetAbility.IsUnlocked() && !targetAbility.IsComingSoon);
        UpdateStatLines();
    }

    void UpdateStatLines()
    {
        int level = targetAbility.GetCalculatedLevel();
        var now = targetAbility.GetAbilityLevelStructForLevel(level).AbilityStat;
        var next = targetAbility.GetAbilityLevelStructForLevel(level + 1).AbilityStat;
        int line = 0;
        foreach (var stat in now)
        {
            float nextValue;
            if (stat.Key == AbilityStatType.ReloadCoolDownSeconds || line >= statLines.Length)
                continue;
            bool isPercent = stat.Key == AbilityStatType.PPSBoostPercent || stat.Key == AbilityStatType.EfficiencyPercent;
            statLines[line++].SetupView(stat.Key, stat.Value, next.TryGetValue(stat.Key, out nextValue) ? nextValue : stat.Value, !targetAbility.IsMaxLevel(), isPercent, targetAbility.IsBoosted);
        }
        if (line < statLines.Length)
            statLines[line++].SetAsCooldown(targetAbility.GetCoolDownDuration(), targetAbility.IsBoosted);
        for (; line < statLines.Length; line++)
            statLines[line].HideView();
    }

    /// <summary>The upgrade button: one level up for its copies, then the views show the new level.</summary>
    public void OnUpgradeClick()
    {
        if (targetAbility == null || !targetAbility.UpgradeAbility())
        {
            AudioManager.Play(ResourceManager.AudioLabel.InsufficientFunds);
            return;
        }

        AudioManager.Play(ResourceManager.AudioLabel.SkillPointUnlock);
        UpdateView();
        if (parentTab != null)
            parentTab.UpdateView();
    }

    /// <summary>
    /// The equip button: closes the popup and lets the player pick the slot (the menu's button
    /// that opened the popup holds the ability).
    /// </summary>
    public void OnEquipClick()
    {
        if (targetAbility == null || !targetAbility.IsUnlocked() || parentTab == null)
            return;

        RemoveSelf();
        parentTab.SetState(UIAbilityTab.AbilityTabState.Replacing);
    }

    /// <summary>The close button.</summary>
    public void OnClose()
    {
        RemoveSelf();
    }
}
