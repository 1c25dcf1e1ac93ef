using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cooldown shown over an ability's button: while the target ability is not ready the root
/// shows, and on cooldown the seconds left and a fill that empties as the cooldown runs out.
/// No target (an empty slot) shows nothing.
/// </summary>
public class UIAbilityCooldownView : MonoBehaviour
{
    public GameObject cooldownRoot;
    public TextMeshProUGUI cooldownText;
    public Image cooldownFill;

    Ability m_targetAbility;

    /// <summary>Follows the ability given (null for none) instead of the one before.</summary>
    public void SetTargetAbility(Ability ability)
    {
        if (m_targetAbility != null)
            m_targetAbility.OnAbilityStateChange -= Ability_OnAbilityStateChange;

        m_targetAbility = ability;
        if (m_targetAbility != null)
            m_targetAbility.OnAbilityStateChange += Ability_OnAbilityStateChange;

        UpdateView();
    }

    void Update()
    {
        if (m_targetAbility != null && m_targetAbility.CurrentAbilityState == Ability.AbilityState.OnCoolDown)
            UpdateView();
    }

    void OnDestroy()
    {
        if (m_targetAbility != null)
            m_targetAbility.OnAbilityStateChange -= Ability_OnAbilityStateChange;
    }

    void Ability_OnAbilityStateChange(Ability.AbilityState oldState, Ability.AbilityState newState)
    {
        UpdateView();
    }

    void UpdateView()
    {
        bool notReady = m_targetAbility != null && m_targetAbility.CurrentAbilityState != Ability.AbilityState.Ready;
        bool onCoolDown = notReady && m_targetAbility.CurrentAbilityState == Ability.AbilityState.OnCoolDown;

        if (cooldownRoot != null && cooldownRoot.activeSelf != notReady)
            cooldownRoot.SetActive(notReady);

        if (cooldownText != null)
            cooldownText.text = onCoolDown ? m_targetAbility.CoolDown + "s" : string.Empty;

        if (cooldownFill != null)
        {
            int total = onCoolDown ? m_targetAbility.GetCoolDownDuration() : 0;
            cooldownFill.fillAmount = notReady ? (total > 0 ? m_targetAbility.CoolDown / (float)total : 1f) : 0f;
        }
    }
}
