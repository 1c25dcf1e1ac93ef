/*
 * Wraps Unity's LayoutRebuilder so UI events can rebuild a RectTransform's layout at once or mark
 * it for a later rebuild, on the assigned target or a passed one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILayoutRebuilder : MonoBehaviour
{
	public RectTransform target;
	
	public void ForceRebuildTargetLayout()
	{
		ForceRebuildParameterLayout(target);
	}

	public void MarkTargetForRebuild()
	{
		MarkParameterLayout(target);
	}

	public void ForceRebuildParameterLayout(RectTransform p_rect)
	{
		LayoutRebuilder.ForceRebuildLayoutImmediate(p_rect);
	}

	public void MarkParameterLayout(RectTransform p_rect)
	{
		LayoutRebuilder.MarkLayoutForRebuild(p_rect);
	}
}
