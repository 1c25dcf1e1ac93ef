using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The news the game shows: messages kept in the server's title data under NewsTitleDataKey, a
/// JSON object of message ID to NewsMessage. Fetched after each login; expired messages are left
/// out.
/// </summary>
public static class PFNewsController
{
    public const string NewsTitleDataKey = "News";

    /// <summary>The current messages, newest first; empty until the news has been fetched.</summary>
    public static List<NewsMessage> NewsMessages = new List<NewsMessage>();

    /// <summary>Asks the server for its time (so expiry is judged by it) and then for the news.</summary>
    public static void FetchNewsFromServer()
    {
        PFServerTime.CheckPFUnixTime(false, null);
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest
        {
            Keys = new List<string> { NewsTitleDataKey }
        }, OnTitleData, delegate(PlayFabError error)
        {
            Analytics.LogPFError("GetTitleData-News", error);
        });
    }

    static void OnTitleData(GetTitleDataResult result)
    {
        string json;
        if (result.Data == null || !result.Data.TryGetValue(NewsTitleDataKey, out json) || string.IsNullOrEmpty(json))
        {
            NewsMessages = new List<NewsMessage>();
            return;
        }
        Dictionary<string, NewsMessage> messages;
        try
        {
            messages = JsonConvert.DeserializeObject<Dictionary<string, NewsMessage>>(json);
        }
        catch (JsonException e)
        {
            Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>
            {
                { "content", "PFNewsController" },
                { "type", "Error" },
                { "error", e.Message },
            });
            return;
        }
        var current = new List<NewsMessage>();
        foreach (KeyValuePair<string, NewsMessage> pair in messages ?? new Dictionary<string, NewsMessage>())
        {
            if (pair.Value == null)
                continue;
            pair.Value.id = pair.Key;
            if (!pair.Value.IsExpired())
                current.Add(pair.Value);
        }
        NewsMessages = current.OrderByDescending(m => m.dateOfNewsItem).ToList();
    }
    // save
    /// <summary>When the player last read the news (UTC); saved.</summary>
    public static DateTime lastReadTime = DateTime.MinValue;
}
