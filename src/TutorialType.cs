/// <summary>
/// The tutorials, one completed flag each (GameData.tutorialsCompleted); saved by position, so new
/// ones go at the end.
/// </summary>
public enum TutorialType
{
    FTE6_pickstore,
    ArtifactMenuSeen
}
