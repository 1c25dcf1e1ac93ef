using UnityEngine;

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

    // Menus
    /// <summary>How long a popup stays when its caller gives no duration.</summary>
    public const float DefaultDuration = 2.5f;

    /// <summary>The block the popup tells about (its icon), or null for a text popup.</summary>
    public readonly Sprite icon;

    /// <summary>A text popup for the default duration.</summary>
    public FlybyPopup(string title, string body)
        : this(title, body, DefaultDuration)
    {
    }

    /// <summary>A popup about a block: its name, its description (the name's term + "_DESC") and its icon.</summary>
    public FlybyPopup(BlockIndex block)
        : this(Localizer.GetLocalString(block), I2.Loc.ScriptLocalization.Get(Localizer.GetTermKey(block) + "_DESC"), DefaultDuration)
    {
        BlockData data;
        if (BlockLevelManager.BlockDataDict != null && BlockLevelManager.BlockDataDict.TryGetValue(block, out data) && data != null)
            icon = data.Icon;
    }
}
