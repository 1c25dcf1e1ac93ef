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
}
