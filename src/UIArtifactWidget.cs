using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One artifact's row in the artifact tab: its power, icon and colour, whether it is equipped,
/// new or locked, and the buttons that equip or unequip it and lock it.
/// </summary>
public class UIArtifactWidget : MonoBehaviour
{
    public TextMeshProUGUI powerText;
    public Image iconImage;
    public GameObject equippedMarker;
    public GameObject newMarker;
    public GameObject lockedMarker;

    [HideInInspector]
    public UIArtifactTab parentTab;

    ArtifactData target;

    public void SetTargetArtifact(ArtifactData artifact)
    {
        target = artifact;
    }

    public void UpdateView()
    {
        if (target == null)
            return;
        ArtifactDisplayData display = DisplayFor(target.basePowerLevel);
        if (powerText != null)
            powerText.text = target.basePowerLevel.ToString();
        if (iconImage != null && display != null)
        {
            iconImage.sprite = display.icon;
            iconImage.color = display.color;
        }
        if (equippedMarker != null)
            equippedMarker.SetActive(target.currState == ArtifactData.STATE_EQUIPPED);
        if (newMarker != null)
            newMarker.SetActive(target.isNew);
        if (lockedMarker != null)
            lockedMarker.SetActive(target.isLocked);
    }

    public void OnActivate()
    {
        UpdateView();
    }

    /// <summary>Leaving the tab, the artifact has been seen: it is new no longer.</summary>
    public void OnDeactivate()
    {
        if (target == null || !target.isNew)
            return;
        target.isNew = false;
        ArtifactController.instance.CheckForNewStatus();
    }

    /// <summary>Equips the artifact, or unequips it when it is equipped; a refused equip sounds the error.</summary>
    public void OnEquipButton()
    {
        bool changed = target.currState == ArtifactData.STATE_EQUIPPED
            ? ArtifactController.instance.UnequipArtifact(target)
            : ArtifactController.instance.EquipArtifact(target);
        if (!changed)
            AudioManager.Play(ResourceManager.AudioLabel.GenericError);
        UpdateView();
    }

    public void OnLockButton()
    {
        target.isLocked = !target.isLocked;
        UpdateView();
    }

    // The display of the highest band the power level reaches.
    static ArtifactDisplayData DisplayFor(int powerLevel)
    {
        ArtifactDisplayData best = null;
        foreach (ArtifactDisplayData display in ArtifactController.instance.artifactDisplayData ?? new ArtifactDisplayData[0])
            if (display.minPowerLevel <= powerLevel && (best == null || display.minPowerLevel > best.minPowerLevel))
                best = display;
        return best;
    }
}
