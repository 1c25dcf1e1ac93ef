using UnityEngine;

/// <summary>
/// The popup of a discovery: it offers blocks in its widgets, and the player chooses the one to
/// discover.
/// </summary>
public class UIBlockDiscoveryPopup : UIScreenManager.UIScreen
{
    public UIBlockDiscoveryWidget[] widgets;

    /// <summary>The block chosen; null until the player chooses one.</summary>
    public BlockIndex? SelectedBlock { get; private set; }

    /// <summary>Offers the blocks, one widget each; widgets beyond them are hidden.</summary>
    public void SetBlocks(BlockIndex[] blocks)
    {
        SelectedBlock = null;
        for (int i = 0; i < widgets.Length; i++)
        {
            if (i < blocks.Length)
            {
                widgets[i].SetBlockToDiscover(blocks[i]);
                widgets[i].Show();
            }
            else
            {
                widgets[i].Hide();
            }
        }
    }

    /// <summary>Chooses the block once: the other widgets fade out, the block is discovered and the popup closes once faded.</summary>
    public void SelectBlock(BlockIndex block)
    {
        if (SelectedBlock != null)
            return;
        SelectedBlock = block;
        float fade = 0f;
        foreach (UIBlockDiscoveryWidget widget in widgets)
        {
            if (widget.targetBlock != block)
                widget.OutroAnimation();
            foreach (UITweenColor tween in widget.tweenColors)
                fade = Mathf.Max(fade, tween.duration);
        }
        DiscoveryController.DiscoverBlock(block);
        Invoke(nameof(RemoveSelf), fade);
    }
}
