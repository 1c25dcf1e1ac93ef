using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The seasonal event that runs now. The server's event data (title data "events", an
/// EventPayloadBundle) lists the events with their start and end; the active season is the first
/// one inside its window whose name resolves to a season this app version can play. A local
/// EventOverride (kept in the save) wins over the server's list. Checked once a minute, so a
/// season starts and ends on time.
/// </summary>
public static class EventController
{
    /// <summary>The names UICTALine compares the active season with: the values of SpecialEvent.</summary>
    public static class EventEnum
    {
        public const SpecialEvent None = SpecialEvent.None;
    }

    public const string EventsTitleDataKey = "events";
    const string EventCheckTimer = "EventCheck";
    const string EventImagePathPrefix = "Textures/Events/";
    const string EventPopupScreenName = "SeasonalEventPopup";

    /// <summary>The id the server's event data names each season by.</summary>
    public static readonly Dictionary<SpecialEvent, string> SEASON_IDS = new Dictionary<SpecialEvent, string>()
    {
        { SpecialEvent.Buff, "Buff" },
        { SpecialEvent.Easter, "Easter" },
        { SpecialEvent.Harvest, "Harvest" },
        { SpecialEvent.NetherAquatic, "NetherAquatic" },
        { SpecialEvent.NewYear, "NewYear" },
        { SpecialEvent.TeamEliteEvent, "TeamEliteEvent" },
        { SpecialEvent.Winter, "Winter" },
    };

    public static SpecialEvent ACTIVE_SEASON = SpecialEvent.None;
    public static EventPayload ActiveSeasonPayload;
    public static Sprite ActiveSeasonImage;

    /// <summary>An event set on this device that replaces the server's list while it is set.</summary>
    public static EventPayload EventOverride;

    /// <summary>Raised when the active season changes.</summary>
    public static event Action OnSpecialEventUpdate;

    static List<EventPayload> serverEvents = new List<EventPayload>();

    /// <summary>Checks the season every minute (the server's data comes with LoadServerEvents).</summary>
    public static void Initialize()
    {
        TimerController.AddStartTimer(EventCheckTimer, 60f, 60f, true, UpdateActiveSeason);
    }

    /// <summary>Reads the server's event list and special offers; a failed call keeps the lists it had.</summary>
    public static void LoadServerEvents(Action onDone = null)
    {
        PFTitleData.GetTitleData(new List<string>() { EventsTitleDataKey, SpecialOfferController.OffersTitleDataKey }, delegate(GetTitleDataResult result)
        {
            string json;
            if (result != null && result.Data != null && result.Data.TryGetValue(SpecialOfferController.OffersTitleDataKey, out json))
                M8.SingletonBehaviour<SpecialOfferController>.instance.LoadOffers(json);
            if (result != null && result.Data != null && result.Data.TryGetValue(EventsTitleDataKey, out json))
            {
                try
                {
                    EventPayloadBundle bundle = JsonConvert.DeserializeObject<EventPayloadBundle>(json);
                    serverEvents = bundle != null && bundle.eventPayloadList != null ? bundle.eventPayloadList : new List<EventPayload>();
                }
                catch (JsonException e)
                {
                    Debug.LogWarning("Event data unreadable: " + e.Message);
                }
            }
            UpdateActiveSeason();
            if (onDone != null)
                onDone();
        });
    }

    /// <summary>
    /// Sets ACTIVE_SEASON from the override or the server's list (None when no event runs now),
    /// and tells the listeners when it changed.
    /// </summary>
    public static void UpdateActiveSeason()
    {
        EventPayload active = null;
        if (EventOverride != null)
        {
            if (EventOverride.IsValid() && EventOverride.GetEvent() != SpecialEvent.None && EventOverride.IsActive())
                active = EventOverride;
        }
        else
        {
            foreach (EventPayload payload in serverEvents)
            {
                // Only events this app version can play (IsValid) count.
                if (payload != null && !string.IsNullOrEmpty(payload.eventName) && payload.IsValid() && payload.IsActive() && payload.GetEvent() != SpecialEvent.None)
                {
                    active = payload;
                    break;
                }
            }
        }

        SpecialEvent season = active != null ? active.GetEvent() : SpecialEvent.None;
        bool changed = season != ACTIVE_SEASON;
        ACTIVE_SEASON = season;
        ActiveSeasonPayload = active;
        ActiveSeasonImage = season != SpecialEvent.None ? Resources.Load<Sprite>(EventImagePathPrefix + season) : null;
        if (changed && OnSpecialEventUpdate != null)
            OnSpecialEventUpdate();
    }

    /// <summary>Shows the active season's event popup; nothing while no season runs.</summary>
    public static void ShowCurrentEventPopup()
    {
        if (ACTIVE_SEASON == SpecialEvent.None)
            return;
        if (ACTIVE_SEASON == SpecialEvent.TeamEliteEvent)
        {
            UIScreenManager.Instance.Show(UIHeartEventScreen.PrefabScreenName);
            return;
        }
        UIScreenManager.Instance.Show(EventPopupScreenName);
    }
}
