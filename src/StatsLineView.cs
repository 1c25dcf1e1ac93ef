/*
 * Binds a title text and a value text to a stat line. Init subscribes once to the line's value
 * changes. Each change rewrites the value, and when the line's enabled state flips it toggles both
 * texts and this object and raises OnViewChanged.
 */
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

public class StatsLineView : MonoBehaviour
{
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI valueText;

    public LayoutElement layout;

    public StatisticsScrollView.StatLine statLine;

    bool m_init;

    bool m_wasEnabled = true;

    public event Action OnViewChanged;

    public void Init()
    {
        if (statLine != null && !m_init)
        {
            statLine.OnValueChanged += OnValueChanged;

            titleText.text = statLine.Title;
            // Seeding from the component's enabled flag means the first refresh changes visibility
            // only if the line's state differs from it.
            m_wasEnabled = enabled;
            OnValueChanged();

            m_init = true;
        }
    }

    void OnValueChanged()
    {
        valueText.text = statLine.Value;

        if (statLine.Enabled != m_wasEnabled)
        {
            titleText.enabled = statLine.Enabled;
            valueText.enabled = statLine.Enabled;

            this.gameObject.SetActive(statLine.Enabled);

            m_wasEnabled = statLine.Enabled;

            // m_init is still false during Init's own refresh, so no event is raised then.
            if (m_init && OnViewChanged != null)
            {
                OnViewChanged();
            }
        }
    }
}
