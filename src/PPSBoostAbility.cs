/*
 * Temporarily raises the player's overall PPS percentage. A successful activation adds a modifier
 * equal to the current level's PPSBoostPercent, spawns the potion and particle effects, plays the
 * boost sound and sets the pick counter's multiplier flag through a delayed call. It also
 * subscribes RemoveBoostedStat to the ability's state-change event. On the move from InUse to
 * OnCoolDown, that handler removes the modifier, unsubscribes itself and clears the flag unless
 * the pickaxe power is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class PPSBoostAbility : Ability
{
    /// <summary>
    /// Cached clip, filled on first read of PowerUpAudioEffect.
    /// </summary>
    private AudioClip m_powerUpEffect;
    public AudioClip PowerUpAudioEffect
    {
        get
        {
            // Loads lazily. If the resource is missing or is not an AudioClip, the as-cast yields
            // null, so the load is tried again on the next read.
            if (m_powerUpEffect == null) m_powerUpEffect = Resources.Load("Audio/PPSPotion/PotionBoost") as AudioClip;
            return m_powerUpEffect;
        }
    }

    public PPSBoostAbility(int baseCoolDownDuration, AbilityType abilityTypeToSet) : base(baseCoolDownDuration, abilityTypeToSet)
    {
        Duration = 30.0f;
        BaseDuration = 30.0f;

        AbilityIcon = Resources.Load<Sprite>(AbilityIconPathPrefix + CurrentAbility);
        Rarity = Rarity.Rare;
        
        PopulateLocalization(); //This needs to remain last        

        // Marks this ability for artifact scaling and records 135 for PPSBoostPercent in
        // MaxBoostedScalingTable. Neither value is read elsewhere in this class.
        bCanScaleWithArtifacts = true;

        MaxBoostedScalingTable = new System.Collections.Generic.Dictionary<AbilityStatType, float>{ { AbilityStatType.PPSBoostPercent, 135 } };

        // In the table below, PPSBoostPercent is 5 times the level: 5 at level 1, 80 at level 16
        // and 105 at level 21.
        SetMaxLevel(16);

        //Stat
        AbilityLevelCollection = new System.Collections.Generic.Dictionary<int, AbilityLevelStruct>{
            {1, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 5} }, 1)},
            {2, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 10} }, 2)},
            {3, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 15} }, 4)},
            {4, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 20}}, 10)},
            {5, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 25}}, 20)},
            {6, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 30}}, 40)},
            {7, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 35}}, 100)}, 
            {8, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 40}}, 200)}, 
            {9, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 45}}, 400)}, 
            {10, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 50}}, 800)}, 
            {11, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 55}}, 1500)}, 
            {12, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 60}}, 3000)}, 
            {13, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 65}}, 6000)}, 
            {14, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 70}}, 12000)}, 
            {15, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 75}}, 24000)}, 
            {16, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 80}}, 48000)}, 
            {17, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 85}}, 24000)}, 
            {18, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 90}}, 24000)}, 
            {19, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 95}}, 24000)}, 
            {20, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 100}}, 24000)}, 
            {21, new AbilityLevelStruct(new System.Collections.Generic.Dictionary<AbilityStatType, float>{ {AbilityStatType.PPSBoostPercent, 105}}, 48000)}, 
        };
    }

    public override bool ActivateAbility(bool force = false)
    {

        bool toReturn = base.ActivateAbility(force);
        if(toReturn)
        {
            // Applies the calculated level's PPSBoostPercent as a modifier on OverallPPSPercent
            // (20 at level 4). It is keyed by AbilityType.PPSBoostPotion so that RemoveBoostedStat
            // can remove exactly this modifier by the same key.
            int currentLevel = GetCalculatedLevel();
            foreach (KeyValuePair<AbilityStatType, float> pair in GetAbilityLevelStructForLevel(currentLevel).AbilityStat)
            {
                if (pair.Key == AbilityStatType.PPSBoostPercent)
                {
                    StatController.UpdatePlayerStat(Stat.OverallPPSPercent, AbilityType.PPSBoostPotion, pair.Value);
                }
            }

            // Subscribed on each successful activation and unsubscribed by the handler itself, so
            // the modifier stays until the ability goes from InUse to OnCoolDown.
            OnAbilityStateChange += RemoveBoostedStat;

            GameObject fireworks = GameObject.Instantiate(Resources.Load("Abilities/PotionPPS/PotionPPS")) as GameObject;
            GameObject particles = GameObject.Instantiate(Resources.Load("Abilities/PotionPPS/PPSBoostEffect")) as GameObject;
            // The particle object is destroyed after Duration seconds, which is 30 as set in the
            // constructor.
            GameObject.Destroy(particles, Duration);

            AudioManager.Play(PowerUpAudioEffect, 2);
            // The pick counter's multiplier flag is set through GameLogic's delayed coroutine,
            // with 2 as the delay argument, rather than at once.
            GameLogic.Instance.StartCoroutineWithDelay(() =>
            {
                UIPickCount.PPSMulitplierEnabled = true;
            }
            , 2);
        }

        return toReturn;
    }

    void RemoveBoostedStat(AbilityState oldState, AbilityState newState)
    {
        // Acts only on the InUse to OnCoolDown transition. Any other state change leaves both the
        // modifier and the subscription in place.
        if (oldState == AbilityState.InUse && newState == AbilityState.OnCoolDown)
        {
            StatController.RemoveStatModifier(Stat.OverallPPSPercent, AbilityType.PPSBoostPotion);
            // Pairs with the += at activation, so each activation's handler runs its cleanup once
            // and then detaches.
            OnAbilityStateChange -= RemoveBoostedStat;

            // The multiplier flag is cleared only when the pickaxe power is not in its Active
            // state. Otherwise it is left on.
            if(PickaxePowerController.CurrentPowerState != PickaxePowerController.PowerState.Active)
            {
                UIPickCount.PPSMulitplierEnabled = false;
            }
        }
    }

}
