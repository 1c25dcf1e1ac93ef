/// <summary>
/// The alternative teleporter: how far the player has come toward each of the places it leads
/// to (the wasteland, the sky and Herobrine's). The save keeps the trackers.
/// </summary>
public class TeleportAbility
{
    public static int wasteLandTracker;
    public static int skyTracker;
    public static int herobrineTracker;
}
