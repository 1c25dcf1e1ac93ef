// Stand-in for UniClipboard: one clipboard text for the whole process.
public static class UniClipboard
{
    static string text = "";

    public static void SetText(string value) { text = value ?? ""; }
    public static string GetText() { return text; }
}
