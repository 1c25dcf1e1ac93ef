using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The badges of the seasonal events: for each event (and its short version) the icons of its
/// badge levels (Resources/ScriptableObjects/SeasonalBadgeData). An event with no entry gets a
/// single blank level.
/// </summary>
public static class SeasonalBadgeController
{
    [Serializable]
    public class BadgeLevelData
    {
        public string iconPath;

        private Sprite icon;

        public Sprite badgeIcon
        {
            get
            {
                if (icon == null)
                {
                    icon = Resources.Load<Sprite>(iconPath ?? "");
                }
                return icon;
            }
        }
    }

    [Serializable]
    public class BadgeGoalData
    {
        public SpecialEvent specialEvent;
        public bool isShortVersionOfEvent;
        public BadgeLevelData[] badgeLevelData = new BadgeLevelData[0];

        /// <summary>The level's data, the index kept inside the levels (below 0 gives the first).</summary>
        public BadgeLevelData GetLevelData(int index)
        {
            if (badgeLevelData.Length == 0)
            {
                return new BadgeLevelData();
            }
            return badgeLevelData[Mathf.Clamp(index, 0, badgeLevelData.Length - 1)];
        }
    }

    /// <summary>The event's badge data; the full version's when the short one has none.</summary>
    public static BadgeGoalData GetData(SpecialEvent specialEvent, bool isShortVersionOfEvent)
    {
        BadgeGoalData fullVersion = null;
        foreach (BadgeGoalData goal in SeasonalBadgeData.Instance.goals)
        {
            if (goal.specialEvent != specialEvent)
            {
                continue;
            }
            if (goal.isShortVersionOfEvent == isShortVersionOfEvent)
            {
                return goal;
            }
            if (!goal.isShortVersionOfEvent)
            {
                fullVersion = goal;
            }
        }
        return fullVersion ?? new BadgeGoalData { specialEvent = specialEvent, isShortVersionOfEvent = isShortVersionOfEvent };
    }

    /// <summary>The save hash's part for the badges; "" for none.</summary>
    public static string GenerateHashString(EventBadgeSaveData[] badges)
    {
        string s = "";
        if (badges != null)
        {
            foreach (EventBadgeSaveData badge in badges)
            {
                if (badge != null)
                {
                    s += badge.GetHashString();
                }
            }
        }
        return s;
    }
}
