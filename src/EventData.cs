/*
 * Describes a timed special event received as JSON, with EventPayloadBundle holding a list of
 * them. GetEvent resolves the event name to a SpecialEvent through EventController.SEASON_IDS.
 * GetUniqueID and GetSaveDataID build the keys used for tracking and for save data. IsActive and
 * GetSecondsToStart compare the event window with estimated server time when PFServerTime has it,
 * or with device UTC otherwise.
 */
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using PlayFab.CloudScriptModels;
using Newtonsoft.Json;

public class EventPayloadBundle
{
    public List<EventPayload> eventPayloadList;
}

public class EventPayload
{
    public string eventName;
    public int eventMonthYear;
    public long eventStart;
    public long eventEnd;
    public bool isShortVersionOfEvent;
    public AppVersionRequirement minAppVersion;

    public string Serialize()
    {
        return JsonConvert.SerializeObject(this);
    }

    public bool IsValid()
    {
        // A null requirement makes the event invalid here, while GetEvent treats a null
        // requirement as met.
        if (minAppVersion != null && minAppVersion.IsAppVersionRequirementsMet()) // only add events if we can actually play it
        {
            return true;
        }

        return false;
    }
    
    public SpecialEvent GetEvent()
    {
        if (minAppVersion != null && !minAppVersion.IsAppVersionRequirementsMet())
        {
            return SpecialEvent.None;
        }

        using (var e = EventController.SEASON_IDS.Keys.GetEnumerator())
        {
            while (e.MoveNext())
            {
                var key = e.Current;
                // A key matches when its season id equals the name exactly or ignoring case, or
                // when the enum name equals it ignoring case; the first matching key in
                // enumeration order wins.
                if (String.Equals(EventController.SEASON_IDS[key], eventName) || String.Equals(EventController.SEASON_IDS[key].ToLower(), eventName.ToLower()))
                {
                    return key;
                }

                if (String.Equals(key.ToString().ToLower(), eventName.ToLower()))
                {
                    return key;
                }
            }
        }

        return SpecialEvent.None;
    }

    public string GetUniqueID()
    {
        // For example, eventName "Boss" with eventMonthYear 5 gives "Boss-5".
        return eventName + "-" + eventMonthYear.ToString();
    }

    public string GetSaveDataID()
    {
        // This uses the resolved enum name, so a name that matches nothing gives "None" followed
        // by the number.
        return GetEvent().ToString() + eventMonthYear.ToString();
    }

    public bool IsActive()
    {
        long currUnixTime = Fentetix.Common.ToUnixTime(PFServerTime.TimeInitalized ? PFServerTime.CurrentEstimatedServerDateTime : DateTime.UtcNow);
        // The start second counts as active and the end second does not.
        if (currUnixTime >= eventStart && eventEnd > currUnixTime) return true;
        return false;
    }

    public long GetSecondsToStart()
    {
        long currUnixTime = Fentetix.Common.ToUnixTime(PFServerTime.TimeInitalized ? PFServerTime.CurrentEstimatedServerDateTime : DateTime.UtcNow);
        // The result is negative once the event has started.
        return eventStart - currUnixTime;
    }
}
