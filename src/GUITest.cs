/// <summary>
/// The debug/test menu's switches.
/// </summary>
public static class GUITest
{
    /// <summary>Set when the game has been reset with the tutorial skipped in this session.</summary>
    public static bool resetGameEnabled;
}
