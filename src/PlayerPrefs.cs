namespace Fentetix
{
    /// <summary>
    /// The game's own preferences store, named by TeamManager in place of the engine's PlayerPrefs;
    /// nothing is called on it yet.
    /// </summary>
    public static class PlayerPrefs
    {
    }
}
