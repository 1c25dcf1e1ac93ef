/// <summary>A short message that flies across the screen for a few seconds (PopupViewController shows it).</summary>
public class FlybyPopup
{
    public readonly string title;
    public readonly string body;
    public readonly float duration;

    public FlybyPopup(string title, string body, float duration)
    {
        this.title = title;
        this.body = body;
        this.duration = duration;
    }
}
