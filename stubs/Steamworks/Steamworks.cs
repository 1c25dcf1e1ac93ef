// Stands in for Steamworks.NET (the Steam API), only the members SteamWrapper calls. No Steam
// client runs here: no user is signed in (the Steam ID reads 0), no auth ticket is issued and the
// overlay is refused.
namespace Steamworks
{
    /// <summary>A Steam user's ID.</summary>
    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id) { m_SteamID = id; }

        public override string ToString() { return m_SteamID.ToString(); }
    }

    /// <summary>The handle of an auth session ticket; 0 is none.</summary>
    public struct HAuthTicket
    {
        public uint m_HAuthTicket;
    }

    public static class SteamUser
    {
        /// <summary>The signed-in user's ID; 0 when none is.</summary>
        public static CSteamID GetSteamID() { return new CSteamID(0); }

        /// <summary>Writes the session ticket into pTicket and its length into pcbTicket; none is issued without a user.</summary>
        public static HAuthTicket GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
        {
            pcbTicket = 0;
            return new HAuthTicket();
        }
    }

    public static class SteamUtils
    {
        /// <summary>Whether the Steam overlay can be shown; never without a Steam client.</summary>
        public static bool IsOverlayEnabled() { return false; }
    }

    public static class SteamFriends
    {
        /// <summary>Opens an overlay page (shown nowhere here).</summary>
        public static void ActivateGameOverlay(string pchDialog) { }
    }
}
