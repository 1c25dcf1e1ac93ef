/*
 * Applies one beast ability's stat boost for as long as its object lives, and switches to the main
 * beast ability once enough are active. A static list records active types across instances. Start
 * adds its type, applies the modifier under that type as origin, turns on the camera effect, plays
 * audio and checks the count. OnDestroy removes the list entry, the modifiers and the effect.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class TheBeastSecondaryAbility : MonoBehaviour
{
    public AbilityType abilityType;

    public Stat statToAffect;

    public float value;

    public string audioClipToPlay;

    /// <summary>
    /// Holds each type at most once, since Start skips duplicates.
    /// </summary>
    public static List<AbilityType> beastAbilitiesActivated = new List<AbilityType>();

    void Start()
    {
        if (!beastAbilitiesActivated.Contains(abilityType))
        {
            beastAbilitiesActivated.Add(abilityType);
        }

        StatController.UpdatePlayerStat(statToAffect, abilityType, value);
        CameraEffect.Instance.SetSecondaryBeastEffect(true);

        AudioController.Play(audioClipToPlay);

        CheckForAllBeastAbilitiesActivated();
    }

    void OnDestroy()
    {
        if (beastAbilitiesActivated.Contains(abilityType))
        {
            beastAbilitiesActivated.Remove(abilityType);
        }

        StatController.RemoveAllStatModifiersForOrigin(abilityType);
        CameraEffect.Instance.SetSecondaryBeastEffect(false);
    }

    public static void CheckForAllBeastAbilitiesActivated()
    {
        // Five distinct types trigger the switch: durations end, cooldowns reset, the main ability
        // unlocks and every slot is cleared; slot 2 then gets the main ability if there are at
        // least three slots.
        if (beastAbilitiesActivated.Count >= 5)
        {
            AbilityController.EndAbilityDurations();
            AbilityController.RefreshAllCooldowns();
            AbilityController.AbilityCollection[AbilityType.TheBeastMainAbility].UnlockAbility();

            for (int i = 0; i < AbilityController.AbilitiesEquipped.Length; i++)
            {
                AbilityController.AbilitiesEquipped[i] = null;
            }

            if (AbilityController.AbilitiesEquipped.Length > 2)
            {
                AbilityController.AbilitiesEquipped[2] = AbilityController.AbilityCollection[AbilityType.TheBeastMainAbility];
            }

            // Turning each button off and on runs its disable and enable handlers again for the
            // new slots.
            foreach (UIAbilityButton abilityButton in UIAbilityScreen.Instance.abilitybuttons)
            {
                abilityButton.gameObject.SetActive(false);
                abilityButton.gameObject.SetActive(true);
            }
        }
    }
}
