using Fentetix;

/// <summary>
/// The build's details for the about screen (filled by the build pipeline; shipped as
/// Resources/ScriptableObjects/UCBDataSO.json). An empty value is left off the screen.
/// </summary>
public class UCBDataSO : ScriptableSingleton<UCBDataSO>
{
    public string BuildNumber = "";
    public string CommitHashShort = "";
    public string unityBuildVersion = "";
    public string xcodeBuildVersion = "";
}
