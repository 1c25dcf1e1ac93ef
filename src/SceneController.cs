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

    // save (issue 16)
    /// <summary>Raised once the main scene has started and the save has been loaded.</summary>
    public static event System.Action OnMainSceneStart;

    /// <summary>Raises OnMainSceneStart (GameLogic calls it after loading the save).</summary>
    public static void MainSceneStarted()
    {
        if (OnMainSceneStart != null)
            OnMainSceneStart();
    }
}
