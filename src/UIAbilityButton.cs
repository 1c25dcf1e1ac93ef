/*
 * Drives one ability slot button for the ability equipped at abilityIndex. It subscribes to the
 * equipped ability's events and to the controller's ability-change event. When this slot's ability
 * is replaced it swaps those subscriptions, so the ability it listens to stays the equipped one.
 * Redraws read the controller's current state for the icon, lock and empty overlays, stack count
 * and fill percent, with pop tweens when the stack or fill level rises. Pressing the button
 * activates the ability, or on an empty slot offers a popup to equip one or open chests. Cooldown
 * reductions and activation failures show floating text at the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class UIAbilityButton : MonoBehaviour
{
	/// <summary>
	/// Index into AbilityController.AbilitiesEquipped, also compared against the number of unlocked
	/// slots.
	/// </summary>
	public int abilityIndex;
    public GameObject stackRoot;
    public GameObject topStackRoot;
    public GameObject lockRoot;
    public GameObject emptyRoot;
    public GameObject activeRoot;
    public GameObject percentFillRoot;
	public Image abilityIcon;
    public Sprite emptyIcon;
    public TextMeshProUGUI stackableText;
    public TextMeshProUGUI topStackableText;
    public TextMeshProUGUI percentText;
    public Image percentBar;
    public UIAbilityCooldownView cooldownView;
    
    public GameObject BuffParticleEffect;

    public GameObject ReloadParticleEffect;

    public ParticleSystem BuffUsedEffect;

    Coroutine InUseCoroutine;
	
	Coroutine CooldownCoroutine;

    private void OnEnable()
    {
        // OnDisable reads the slot again rather than storing it, relying on the change handler to
        // have moved the subscriptions to whatever ability is equipped by then.
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        AbilityController.OnAbilityChange += AbilityController_OnAbilityChange;

        SubscribeAbilityEvents(curAbility);

        if (null != curAbility)
        {
            abilityIcon.sprite = curAbility.AbilityIcon;
            cooldownView.SetTargetAbility(curAbility);
            UpdateView(curAbility.CurrentAbilityState);
            ShowLockedOrEmpty();
            UpdateStacksView();
        }
        else
        {
            // For an empty slot, the overlays and stack widgets are cleared before the placeholder
            // icon is set.
            ShowLockedOrEmpty();
            UpdateStacksView();
            abilityIcon.sprite = emptyIcon;
        }      
    }

    private void OnDisable()
    {
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        AbilityController.OnAbilityChange -= AbilityController_OnAbilityChange;

        UnsubscribeAbilityEvents(curAbility);
    }

    void SubscribeAbilityEvents(Ability ability)
    {
        if (null == ability) return;

        ability.OnAbilityIconUpdate += CurrentAbility_UpdateAbilityIcon;

        ability.OnAbilityStateChange += CheckChangedState;

        ability.OnStackableLevelChange += Ability_OnStackableLevelChange;

        ability.OnAbilityCooldownReduced += Ability_OnAbilityCooldownReduced;

        ability.OnAbilityActivateFail += Ability_OnAbilityActivateFail;

        ability.OnPercentFillLevelChange += Ability_OnFillPercentLevelChange;
    }

    void UnsubscribeAbilityEvents(Ability ability)
    {
        if (null == ability) return;

        ability.OnAbilityIconUpdate -= CurrentAbility_UpdateAbilityIcon;

        ability.OnAbilityStateChange -= CheckChangedState;

        ability.OnStackableLevelChange -= Ability_OnStackableLevelChange;

        ability.OnAbilityCooldownReduced -= Ability_OnAbilityCooldownReduced;

        ability.OnAbilityActivateFail -= Ability_OnAbilityActivateFail;

        ability.OnPercentFillLevelChange -= Ability_OnFillPercentLevelChange;

    }

    /// <summary>
    /// This event is raised for changes in any slot. Only when this slot now holds newAbility does
    /// the handler move its subscriptions from oldAbility to newAbility and redraw, so equipping
    /// into another slot leaves this button untouched.
    /// </summary>
    void AbilityController_OnAbilityChange(Ability oldAbility, Ability newAbility)
    {
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        if (curAbility == newAbility)
        {
            UnsubscribeAbilityEvents(oldAbility);

            SubscribeAbilityEvents (newAbility);

            CurrentAbility_UpdateAbilityIcon();

            // A removed ability is drawn as Ready, which for an empty slot clears the stack and
            // fill widgets.
            if (null == newAbility)
            {
                UpdateView(Ability.AbilityState.Ready);
            }
            else
            {
                UpdateView(newAbility.CurrentAbilityState);
            }

            cooldownView.SetTargetAbility(newAbility);

            ShowLockedOrEmpty();
        }

        // An emptied slot also detaches the cooldown view. When newAbility is null as well, this
        // repeats part of the branch above.
        if(curAbility == null)
        {
            cooldownView.SetTargetAbility(null);
            ShowLockedOrEmpty();
        }
    }

    public void Activate()
    {
        Activate(false);
    }

    /// <summary>
    /// force is passed through to the controller; an empty slot opens the popup instead.
    /// </summary>
    public void Activate(bool force = false)
    {
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        if (curAbility != null)
        {
            AbilityController.ActivateAbility(abilityIndex, force);
        }
        else
        {
            CreateEmptyAbilityPopup();
        }

    }

    void CreateEmptyAbilityPopup()
    {
        // The left button opens the equip menu on its first tab, and the right button opens the
        // chest screen.
        System.Action onLeftBtn = () =>
        {
            UIScreenManager.Instance.Show("PlayerEquipMenu");
            UIScreenManager.Instance.GetScreenComponent<UITabbedWindow>().ShowTabIndex(0);
        };

        System.Action onRightBtn = () =>
        {
            UIScreenManager.Instance.Show("ChestScreen");
        };

        // These strings are localization keys for the title, the body and the two button labels.
        UISimplePopup.CreatePopup_TwoButton("UI_POPUP/ABILITY_EMPTY_TITLE",
            "UI_POPUP/ABILITY_EMPTY_BODY",
            false,
            onLeftBtn,
            onRightBtn,
            "UI_POPUP/ABILITY_EMPTY_EQUIP",
            "UI_POPUP/ABILITY_EMPTY_CHEST",
            true,
            true);
    }

    void CurrentAbility_UpdateAbilityIcon()
    {
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        if (null != curAbility)
        {
            abilityIcon.sprite = curAbility.AbilityIcon;
        }
        else
        {
            abilityIcon.sprite = emptyIcon;
            ShowLockedOrEmpty();
        }
    }

    void CheckChangedState(Ability.AbilityState oldState, Ability.AbilityState newState)
    {
        UpdateView(newState);
    }

    void Ability_OnStackableLevelChange(int oldLevel, int newLevel)
    {
        // Only a rise animates: stackRoot pops to 1.2 and back over 0.2 seconds each way, with the
        // second tween delayed until the first ends.
        if (newLevel > oldLevel)
        {
            float duration = 0.2f;
            float targetScale = 1.2f;
            LeanTween.scale(stackRoot, Vector3.one * targetScale, duration).setEase(LeanTweenType.easeInOutCubic);
            LeanTween.scale(stackRoot, Vector3.one, duration).setEase(LeanTweenType.easeInOutCubic).setDelay(duration);

            var ability = AbilityController.AbilitiesEquipped[abilityIndex];
            //stackable level ranges from 0 to 1000
            //scale ranges from 1 to 2
            float minScale = 1f;
            float maxScale = 2f;
            int minStackVal = 100;
            int maxStackVal = 1000;
            float percentBetween = 0f;
            float extraScaleStack = 1f;

            // Example: level 550 gives (550-100)/900 = 0.5 and an extra scale of 1.5, so
            // topStackRoot pops to 1.8 and settles at 1.5. Levels of 100 or less keep it at 1, and
            // 1000 or more cap it at 2.
            if (ability != null && ability.StackableUsageLevel > minStackVal)
            {
                //we can calculate the extra scale to apply for pop animation
                percentBetween = Mathf.Clamp(((ability.StackableUsageLevel - minStackVal) * 1f) / ((maxStackVal - minStackVal) * 1f), 0f, 1f);
                extraScaleStack = Mathf.Lerp(minScale, maxScale, percentBetween);
            }

            LeanTween.scale(topStackRoot, Vector3.one * targetScale * extraScaleStack, duration).setEase(LeanTweenType.easeInOutCubic);
            LeanTween.scale(topStackRoot, Vector3.one * extraScaleStack, duration).setEase(LeanTweenType.easeInOutCubic).setDelay(duration);
        }
        // The stack view is redrawn whether the level rose or fell.
        UpdateStacksView();
    }

    void Ability_OnFillPercentLevelChange(float oldLevel, float newLevel)
    {
        // This is the same pop as for stacks, still scaled by the stackable usage level rather
        // than by the fill value.
        if (newLevel > oldLevel)
        {
            float duration = 0.2f;
            float targetScale = 1.2f;
            LeanTween.scale(stackRoot, Vector3.one * targetScale, duration).setEase(LeanTweenType.easeInOutCubic);
            LeanTween.scale(stackRoot, Vector3.one, duration).setEase(LeanTweenType.easeInOutCubic).setDelay(duration);

            var ability = AbilityController.AbilitiesEquipped[abilityIndex];
            //stackable level ranges from 0 to 1000
            //scale ranges from 1 to 2
            float minScale = 1f;
            float maxScale = 2f;
            int minStackVal = 100;
            int maxStackVal = 1000;
            float percentBetween = 0f;
            float extraScaleStack = 1f;

            if (ability != null && ability.StackableUsageLevel > minStackVal)
            {
                //we can calculate the extra scale to apply for pop animation
                percentBetween = Mathf.Clamp(((ability.StackableUsageLevel - minStackVal) * 1f) / ((maxStackVal - minStackVal) * 1f), 0f, 1f);
                extraScaleStack = Mathf.Lerp(minScale, maxScale, percentBetween);
            }

            LeanTween.scale(topStackRoot, Vector3.one * targetScale * extraScaleStack, duration).setEase(LeanTweenType.easeInOutCubic);
            LeanTween.scale(topStackRoot, Vector3.one * extraScaleStack, duration).setEase(LeanTweenType.easeInOutCubic).setDelay(duration);
        }

        // The fill view is redrawn whether the fill rose or fell.
        UpdateFillPercent();
    }

    void UpdateView(Ability.AbilityState showState)
    {
        // Every call redraws the stacks, fill percent and icon from the slot's current ability.
        UpdateStacksView();
        UpdateFillPercent();
        CurrentAbility_UpdateAbilityIcon();
    }

    void ShowLockedOrEmpty()
    {
        // Slots below the unlocked count hide both the lock and the empty overlay, and the slot
        // exactly at the count shows the lock. Slots beyond the count keep their lock state as it
        // is.
        var unlockLvl = AbilityController.CurrentAbilitySlotsUnlocked;

        if (abilityIndex < unlockLvl)
        {
            lockRoot.SetActive(false);
			emptyRoot.SetActive(false);
        }

        if (abilityIndex == unlockLvl)
        {
            lockRoot.SetActive(true);
            emptyRoot.SetActive(false);
        }

        // The empty overlay ends up depending only on whether the slot holds an ability,
        // overriding the settings above.
        activeRoot.SetActive(true);

        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        emptyRoot.SetActive(null == curAbility);
    }

    void UpdateStacksView()
    {
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];


        if (null == curAbility)
        {
            stackableText.text = string.Empty;
            topStackableText.text = string.Empty;
            percentText.text = string.Empty;
            stackRoot.SetActive(false);
            topStackRoot.SetActive(false);
            percentFillRoot.SetActive(false);
            return;
        }

        // Example: level 50 shows "+50" on the normal stack root, and level 150 passes 99, so only
        // the top root shows "+150". Level 0 or a locked ability shows neither.
        bool showStack = curAbility.IsStackableAbility && curAbility.StackableUsageLevel > 0 && curAbility.IsUnlocked();
        bool showTopLevelStack = curAbility.IsStackableAbility && curAbility.StackableUsageLevel > 99 && curAbility.IsUnlocked();

        string stackString = showStack && !showTopLevelStack ? "+" + curAbility.StackableUsageLevel.ToString() : "";
        string topStackString = showStack && showTopLevelStack ? "+" + curAbility.StackableUsageLevel.ToString() : "";

        if(null != stackableText)
        {
            bool doShowStackRoot = !showTopLevelStack && showStack;
            // Roots are toggled only when their state changes, so repeat redraws skip SetActive.
            if (stackRoot.activeSelf != doShowStackRoot)
            {
                stackRoot.SetActive(doShowStackRoot);
            }

            stackableText.text = stackString;
        }

        if(null != topStackableText)
        {
            if (topStackRoot.activeSelf != showTopLevelStack)
            {
                topStackRoot.SetActive(showTopLevelStack);
            }

            topStackableText.text = topStackString;
        }
    }

    void UpdateFillPercent()
    {
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        if (null == curAbility)
        {
            percentText.text = string.Empty;
            percentFillRoot.SetActive(false);
            return;
        }

        // Example: a FillPercentLevel of 0.25 shows "25%" and a quarter-filled bar, while 0 or a
        // locked ability hides the fill root.
        bool showPercent = curAbility.IsProgressBarAbility && curAbility.FillPercentLevel > 0 && curAbility.IsUnlocked();

        percentFillRoot.SetActive(showPercent);

        string percentString = showPercent ? (curAbility.FillPercentLevel * 100f).ToString() + "%" : "";

        if (null != percentText)
        {
            percentText.text = percentString;
            // The bar follows the raw level even when the root is hidden.
            percentBar.fillAmount = curAbility.FillPercentLevel;
        }
    }

    void AbilityController_OnAbilityControllerDeserialize()
    {
        var curAbility = AbilityController.AbilitiesEquipped[abilityIndex];

        UnsubscribeAbilityEvents(curAbility);

        SubscribeAbilityEvents(curAbility);

        CurrentAbility_UpdateAbilityIcon();

        ShowLockedOrEmpty();

        UpdateStacksView();
        UpdateFillPercent();

        if(null != curAbility)
        UpdateView(curAbility.CurrentAbilityState);
    }

    private void Ability_OnAbilityCooldownReduced(int reduceSeconds)
    {
        // The button's world position is projected with the main camera, then y is flipped to
        // count from the top of the screen. A reduction of 5 seconds reads "-5s".
        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
		screenPoint.y = Screen.height - screenPoint.y;
		ResourceManager.GUI_pointsHUD.displayPickPlus("-" + reduceSeconds.ToString() + "s", false, false, screenPoint, 2f);
    }

	private void Ability_OnAbilityActivateFail(string reason)
	{
		// An empty reason shows nothing. Otherwise the reason key is localized and shown at the
		// button's height, centred horizontally in portrait or at 65% of the width in landscape.
		if(!string.IsNullOrEmpty(reason))
		{
			Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
			if (!GUIextensions.IsLandscape)
			{
				screenPoint.x = Screen.width * 0.5f;
			}
			else
			{
				screenPoint.x = Screen.width * 0.65f;
			}
			screenPoint.y = Screen.height - screenPoint.y;
			var message = I2.Loc.ScriptLocalization.Get(reason);
			ResourceManager.GUI_pointsHUD.displayPickPlus(message, false, false, screenPoint, 2f);
		}
	}
}
