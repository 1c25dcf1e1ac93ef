/*
 * Drives one ability slot in a tab. UpdateView reads the assigned Ability to set the icon,
 * quantity text, fill bar and the lock, coming-soon and new markers. OnButtonClick either opens
 * the info popup or, while the parent tab is in its replacing state, equips and swaps abilities
 * between this button and the tab's replacingAbilityButton. Opening the popup stores this button
 * as replacingAbilityButton, and a later click on another button relies on that. Visual states are
 * driven through inspector-assigned trigger events, fired with an event payload built in code.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIAbilityButtonv3 : MonoBehaviour
{
    #region editor
    public Image icon;
    public TMPro.TextMeshProUGUI upgradeAmountText;
    public GameObject fillRoot;
    public Image fillbarImage;
    public GameObject lockRoot;
    public Image disableColor;
    public GameObject comingSoonRoot;
    public GameObject[] newMessageRoot;
    public Sprite emptySpriteIcon;
    public UIAbilityTab parentTab;
    public UIAbilityCooldownView cooldownView;
    public EventTrigger.TriggerEvent OnButtonReplaceTrigger;
    public EventTrigger.TriggerEvent OnDisableTrigger;
    public EventTrigger.TriggerEvent OnNormalizeTrigger;
    public EventTrigger.TriggerEvent OnWobbleTrigger;
    public EventTrigger.TriggerEvent OnForceNormalState;

    #endregion

    #region animations names
    private const string c_wobbleAnimName = "Wobble";
    private const string c_normalAnimName = "UISitStill";
    #endregion

    private Ability m_targetAbility;
    /// <summary>
    /// Setting this also retargets the cooldown view, so cooldownView must be assigned before any
    /// ability is set.
    /// </summary>
    public Ability targetAbility
    {
        get { return m_targetAbility; }
        set
        {
            m_targetAbility = value;
            cooldownView.SetTargetAbility(m_targetAbility);
        }
    }

    /// <summary>
    /// Clears the disable overlay by zeroing only its alpha, resets the icon scale and refreshes
    /// the view.
    /// </summary>
    public void OnActivate()
    {
        if (null != disableColor)
        {
            var col = disableColor.color;
            col.a = 0f;
            disableColor.color = col;
        }

        icon.transform.localScale = Vector3.one;
        UpdateView();
    }

    private static Color s_readyColor = Color.green;
    /// <summary>
    /// Amber colour, used while Quantity is below NextLevelQuantityCost.
    /// </summary>
    private static Color s_notreadyColor = new Color(244f / 255f, 175f / 255f, 24f / 255f);

    /// <summary>
    /// With no ability, this hides the fill, new and coming-soon markers and shows the empty
    /// sprite; lockRoot and the quantity text keep whatever they last showed.
    /// </summary>
    public void UpdateView()
    {
        // Null check, incase there is no ability on this button.
        if (targetAbility == null)
        {
            fillRoot.SetActive(false);
            icon.sprite = emptySpriteIcon;

            comingSoonRoot.SetActive(false);

            for (int i = 0; i < newMessageRoot.Length; i++)
            {
                newMessageRoot[i].SetActive(false);
            }
            return;
        }

        // Set visuals
        icon.sprite = targetAbility.AbilityIcon;
        // For example, Quantity 3 and cost 5 gives "3/5".
        upgradeAmountText.text = targetAbility.Quantity.ToString() + "/" + targetAbility.NextLevelQuantityCost.ToString();

        // Fill bar
        float ratioComplete = (targetAbility.Quantity * 1.0f) / (targetAbility.NextLevelQuantityCost * 1.0f);
        // Continuing the example, 3/5 gives a fill of 0.6 in amber; at 5/5 or above the bar turns
        // green, and Unity clamps fillAmount to the 0–1 range.
        fillbarImage.fillAmount = ratioComplete;
        fillbarImage.color = targetAbility.Quantity >= targetAbility.NextLevelQuantityCost ? s_readyColor : s_notreadyColor;

        // Lock out conditions
        bool isUnlocked = targetAbility.IsUnlocked();
        bool isMaxLevel = targetAbility.IsMaxLevel();
        bool isComingSoon = targetAbility.IsComingSoon;

        // The progress bar only appears for an unlocked ability that can still level up and is not
        // coming soon.
        if (isUnlocked && !isMaxLevel && !isComingSoon)
        {
            fillRoot.SetActive(true);
        }
        else
        {
            fillRoot.SetActive(false);
        }

        for (int i = 0; i < newMessageRoot.Length; i++)
        {
            bool show = targetAbility.IsNew && targetAbility.IsUnlocked();
            // SetActive is called only when the state differs from the current one.
            if (newMessageRoot[i].activeSelf != show)
            {
                newMessageRoot[i].SetActive(show);
            }
        }

        // Display lock image
        if (isUnlocked)
        {
            lockRoot.SetActive(false);
        }
        else
        {
            // Coming-soon abilities show their own marker instead of the lock, so the lock shows
            // only for locked abilities that are not coming soon.
            if (isComingSoon)
            {
                lockRoot.SetActive(false);
            }
            else
            {
                lockRoot.SetActive(true);
            }
        }

        // Display coming soon state
        comingSoonRoot.SetActive(isComingSoon);
    }

    /// <summary>
    /// This counter is static, so clicks on every button add to the same count.
    /// </summary>
    private static int s_errorCount = 0;
    public void OnErrorClick()
    {
        // The popup appears on the sixth call and the count then restarts: calls 1 to 5 do
        // nothing, and call 6 shows it.
        s_errorCount++;
        if (s_errorCount > 5)
        {
            s_errorCount = 0;
            UISimplePopup.CreatePopup("UI_POPUP/ABILITY_LOCKED_TITLE", "UI_POPUP/ABILITY_LOCKED_BODY", true, null);
        }
    }

    public void OnButtonClick()
    {
        if (null == parentTab)
        {
            return;
        }

        // In replacing mode, replacingAbilityButton holds the button whose ability is being moved,
        // and this click picks the destination slot.
        if (parentTab.state == UIAbilityTab.AbilityTabState.Replacing)
        {
            // Take current ability from replacement button
            Ability currAbility = parentTab.replacingAbilityButton.targetAbility;

            // If this button is empty, just replace the ability
            if (targetAbility == null)
            {
                // For an empty destination, the moved ability is equipped with AbilityType.None as
                // the second argument and the tab returns to normal. The source button then
                // receives this button's null ability, which deactivates its GameObject, and this
                // button takes the moved ability.
                AbilityController.EquipAbility(
                    currAbility.CurrentAbility,
                    AbilityType.None,
                    false);

                parentTab.SetState(UIAbilityTab.AbilityTabState.Normal);
                // Shift abilities
                parentTab.replacingAbilityButton.SwapForAbility(targetAbility);
                SwapForAbility(currAbility);
                return;
            }

            // If the replacement ability is not ready, or we're on cooldown, throw out a toast and return
            if (targetAbility.CurrentAbilityState != Ability.AbilityState.Ready || currAbility.CoolDown > 0)
            {
                UISimplePopup.CreatePopup(
                    "UI_POPUP/ABILITY_EQUIP_COOLDOWN_TITLE",
                    "UI_POPUP/ABILITY_EQUIP_COOLDOWN_BODY", true);

                parentTab.SetState(UIAbilityTab.AbilityTabState.Normal);
                return;
            }

            // Else, swap abilities together and return to tab normal
            AbilityController.EquipAbility(
                currAbility.CurrentAbility,
                targetAbility.CurrentAbility,
                false);

            // After returning to normal, the buttons exchange abilities: the source takes this
            // button's ability and this button takes the moved one.
            parentTab.SetState(UIAbilityTab.AbilityTabState.Normal);
            // Shift abilities
            parentTab.replacingAbilityButton.SwapForAbility(targetAbility);
            SwapForAbility(currAbility);
        }
        else
        {
            // On empty button
            if (null == targetAbility)
            {
                UISimplePopup.CreatePopup(
                    "UI_POPUP/ABILITY_NOTHING_TITLE",
                    "UI_POPUP/ABILITY_NOTHING_BODY", true);

                return;
            }

            // On ability
            // Show tooltip if it's coming soon
            if (targetAbility.IsComingSoon)
            {
                UISimplePopup.CreatePopup(
                    "UI_POPUP/COMING_SOON_TITLE",
                    "UI_POPUP/COMING_SOON_BODY_ABILITY", false);
                return;
            }

            // Acknowledge new messages that we see the ability
            if (targetAbility.IsNew)
            {
                // Clearing IsNew and redrawing hides the new markers right away.
                targetAbility.IsNew = false;
                UpdateView();
            }

            // Show upgrade panel
            UIScreenManager.Instance.Show("AbilityInfoPopup");
            // If the popup component is not found, nothing is assigned and replacingAbilityButton
            // keeps its previous value.
            UIAbilityInfoPopup popup = UIScreenManager.Instance.GetScreenComponent<UIAbilityInfoPopup>();

            if (null != popup)
            {
                popup.targetAbility = targetAbility;
                popup.parentTab = parentTab;
                // Records this button as the source for a later replace started from the popup.
                parentTab.replacingAbilityButton = this;
                popup.UpdateView();
            }
        }
    }

    public void SetWobbleState()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        // The wobble plays for empty slots, or for unlocked abilities that are off cooldown; other
        // buttons keep their current animation.
        if (targetAbility == null || (targetAbility.IsUnlocked() && targetAbility.CoolDown <= 0))
        {
            InvokeTrigger(OnWobbleTrigger);
        }
    }

    public void SetNormalState()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        InvokeTrigger(OnNormalizeTrigger);
    }

    public void SetDisabledState()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        InvokeTrigger(OnDisableTrigger);
    }

    /// <summary>
    /// Unlike the other state setters, this one fires even when the component is inactive or
    /// disabled.
    /// </summary>
    public void SetStartState()
    {
        InvokeTrigger(OnForceNormalState);
    }

    public void SwapForAbility(Ability p_abilityData)
    {
        // A null ability hides the whole button instead of showing an empty slot.
        if (p_abilityData == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // Assigning through the property retargets the cooldown view before the replace trigger
        // plays.
        targetAbility = p_abilityData;
        InvokeTrigger(OnButtonReplaceTrigger);
    }

    public void DelayUpdateView(float p_delay)
    {
        // Runs UpdateView after p_delay on a coroutine owned by this component; deactivating its
        // GameObject stops the pending update.
        StartCoroutine(CoroutineUtility.SimpleTimer(
            p_delay,
            UpdateView));
    }

    private void InvokeTrigger(EventTrigger.TriggerEvent trigger)
    {
        // Builds a BaseEventData for the current EventSystem, with this GameObject as the selected
        // object, because these triggers are invoked from code and not from an input event.
        var fakeData = new BaseEventData(EventSystem.current);
        fakeData.selectedObject = gameObject;

        trigger.Invoke(fakeData);
    }
}
