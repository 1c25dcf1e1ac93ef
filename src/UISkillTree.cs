using TMPro;
using UnityEngine;

/// <summary>
/// One branch of the skill tab: its skills with their levels. A tap on a skill spends a pending
/// skill point on it (SkillController.UpgradeSkill).
/// </summary>
public class UISkillTree : MonoBehaviour
{
    public SkillType[] skills = new SkillType[0];
    /// <summary>The level text of each skill, by the skill's place in skills.</summary>
    public TextMeshProUGUI[] levelTexts = new TextMeshProUGUI[0];

    bool m_subscribed;

    public void Activate()
    {
        if (!m_subscribed && SkillController.Instance != null)
        {
            SkillController.Instance.SkillPointsChanged += Refresh;
            m_subscribed = true;
        }
        Refresh();
    }

    public void Deactivate()
    {
        if (m_subscribed && SkillController.Instance != null)
            SkillController.Instance.SkillPointsChanged -= Refresh;
        m_subscribed = false;
    }

    /// <summary>A skill's button: spends a pending point on skills[index], or plays the error sound.</summary>
    public void OnSkillClicked(int index)
    {
        if (index < 0 || index >= skills.Length)
            return;
        if (!SkillController.Instance.UpgradeSkill(skills[index]))
            AudioManager.Play(ResourceManager.AudioLabel.GenericError);
    }

    void Refresh()
    {
        for (int i = 0; i < skills.Length && i < levelTexts.Length; i++)
            if (levelTexts[i] != null)
                levelTexts[i].text = SkillController.Instance.GetSkillLevel(skills[i]).ToString();
    }
}
