using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The statistics screen's data: one StatLine per statistic (title and current value).
/// updateData builds the lines; updateStatsData refreshes their values, raising a line's
/// OnValueChanged only when its text or visibility changed.
/// </summary>
public class StatisticsScrollView
{
    /// <summary>One statistic: its title, its value as text and whether it is shown.</summary>
    public class StatLine
    {
        readonly Func<string> m_value;
        readonly Func<bool> m_enabled;

        public event Action OnValueChanged;

        public string Title { get; private set; }
        public string Value { get; private set; }
        public bool Enabled { get; private set; }

        public StatLine(string title, Func<string> value, Func<bool> enabled = null)
        {
            Title = title;
            m_value = value;
            m_enabled = enabled;
            Value = m_value();
            Enabled = m_enabled == null || m_enabled();
        }

        /// <summary>Reads the value again; listeners hear of it only when something changed.</summary>
        public void Refresh()
        {
            string value = m_value();
            bool enabled = m_enabled == null || m_enabled();
            if (value == Value && enabled == Enabled)
                return;
            Value = value;
            Enabled = enabled;
            if (OnValueChanged != null)
                OnValueChanged();
        }
    }

    public List<StatLine> statLines = new List<StatLine>();

    /// <summary>The area and the first line shown (kept from the old scroll view; the layout places the lines).</summary>
    public Rect area;
    public int firstLine;

    public StatisticsScrollView(Rect area, int firstLine)
    {
        this.area = area;
        this.firstLine = firstLine;
    }

    /// <summary>Builds the lines once; later calls refresh their values.</summary>
    public void updateData()
    {
        if (statLines.Count > 0)
        {
            updateStatsData();
            return;
        }
        statLines.Add(new StatLine("Picks", () => UIPickCount.CreateShortPicksString(GameData.currentPicks)));
        statLines.Add(new StatLine("Picks per second", () => UIPickCount.CreateShortPicksString(GameData.rawPPS)));
        statLines.Add(new StatLine("Lifetime picks", () => UIPickCount.CreateShortPicksString(RecordsController.GetDoubleRecord(Record.LifetimePicks))));
        statLines.Add(new StatLine("Lifetime blocks", () => RecordsController.GetDoubleRecord(Record.LifetimeBlocks).ToString("0")));
        statLines.Add(new StatLine("Chests opened", () => RecordsController.GetIntRecord(Record.ChestsOpened).ToString()));
        statLines.Add(new StatLine("Mobs defeated", () => RecordsController.GetIntRecord(Record.MobsDefeated).ToString()));
        statLines.Add(new StatLine("Skill points earned", () => GameData.skillPointsEarned.ToString()));
        statLines.Add(new StatLine("Prestige level", () => PrestigeController.Level.ToString(), () => PrestigeController.Level > 0));
    }

    /// <summary>Refreshes every line's value.</summary>
    public void updateStatsData()
    {
        for (int i = 0; i < statLines.Count; i++)
            statLines[i].Refresh();
    }
}
