/*
 * Displays one block choice in the discovery popup, filling its icon and title from a block index
 * and reporting clicks back to the popup with that index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIBlockDiscoveryWidget : MonoBehaviour
{
	public Image icon;
	public TextMeshProUGUI titleText;
	public GameObject viewRoot;
	public UIBlockDiscoveryPopup parentPopup;
	public UITweenColor[] tweenColors;
	public BlockIndex targetBlock;

	public void SetBlockToDiscover(BlockIndex index)
	{
		targetBlock = index;
		icon.sprite = BlockLevelManager.BlockDataDict[targetBlock].Icon;
		titleText.text = targetBlock.GetLocalString();
	}

	public void OnSelectBlockDiscovery()
	{
		parentPopup.SelectBlock(targetBlock);
	}

	public void Hide()
	{
		viewRoot.SetActive(false);
	}

	/// <summary>
	/// Plays the same tweens reversed but leaves viewRoot active; Hide deactivates it separately.
	/// </summary>
	public void OutroAnimation()
	{
		for (int i = 0; i < tweenColors.Length; i++)
		{
			tweenColors[i].reverse = true;
			tweenColors[i].Play();
		}
	}
	public void Show()
	{
		viewRoot.SetActive(true);
		for (int i = 0; i < tweenColors.Length; i++)
		{
			tweenColors[i].reverse = false;
			tweenColors[i].Play();
		}
	}
}
