using UnityEngine;

/// <summary>
/// The game's link to Steam: the signed-in Steam user, the auth ticket the game's server checks
/// at login, and the Steam overlay pages. No Steam client runs here, so no user is signed in: the
/// ID reads all zeros, the ticket is empty and the overlay does not open.
/// </summary>
public class SteamWrapper
{
    /// <summary>What a Steam ID reads when no user is signed in.</summary>
    public const string NoUserID = "0";

    static SteamWrapper instance;

    public static SteamWrapper Instance
    {
        get
        {
            if (instance == null)
                instance = new SteamWrapper();
            return instance;
        }
    }

    /// <summary>The signed-in Steam user's ID; NoUserID when none is.</summary>
    public string steamID = NoUserID;

    /// <summary>The session ticket for the signed-in user, hex encoded; empty when none is.</summary>
    public string authTicket = "";

    public bool IsSignedIn
    {
        get { return !Fentetix.Common.IsAllZeros(steamID); }
    }

    /// <summary>The Steam overlay's achievements page for this game.</summary>
    public void OpenAchievements()
    {
        OpenOverlay("achievements");
    }

    /// <summary>The Steam overlay's stats page for this game.</summary>
    public void OpenStats()
    {
        OpenOverlay("stats");
    }

    void OpenOverlay(string page)
    {
        if (!IsSignedIn)
        {
            Debug.Log("Steam: no user is signed in; the " + page + " page cannot be opened.");
            return;
        }
        Debug.Log("Steam: overlay page " + page);
    }
}
