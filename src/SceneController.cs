/// <summary>
/// Which scene is loaded. The game has one scene here, the main scene, which holds GameLogic: it
/// counts as loaded while GameLogic lives.
/// </summary>
public static class SceneController
{
    public static bool IsMainScene()
    {
        return GameLogic.Instance != null;
    }

    // Mythical machines
    /// <summary>Raised once the main scene has started (GameLogic's start has run).</summary>
    public static event System.Action OnMainSceneStart;

    /// <summary>Tells the listeners that the main scene has started.</summary>
    public static void MainSceneStarted()
    {
        if (OnMainSceneStart != null)
            OnMainSceneStart();
    }
}
