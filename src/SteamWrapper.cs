using UnityEngine;

/// <summary>
/// The game's link to Steam: the signed-in Steam user, the auth ticket the game's server checks
/// at login, and the Steam overlay pages, all asked of the Steam API (Steamworks).
/// </summary>
public class SteamWrapper
{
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

    /// <summary>The signed-in Steam user's ID; 0 when none is.</summary>
    public string steamID = Steamworks.SteamUser.GetSteamID().ToString();

    /// <summary>The session ticket for the signed-in user, hex encoded; empty when none is.</summary>
    public string authTicket = AuthTicket();

    static string AuthTicket()
    {
        byte[] ticket = new byte[1024];
        uint length;
        Steamworks.SteamUser.GetAuthSessionTicket(ticket, ticket.Length, out length);
        return System.BitConverter.ToString(ticket, 0, (int)length).Replace("-", "");
    }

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
        if (!IsSignedIn || !Steamworks.SteamUtils.IsOverlayEnabled())
        {
            Debug.Log("Steam: no user is signed in or the overlay is off; the " + page + " page cannot be opened.");
            return;
        }
        Steamworks.SteamFriends.ActivateGameOverlay(page);
    }
}
