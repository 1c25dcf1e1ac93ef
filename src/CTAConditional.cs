/*
 * Shows or hides a target once on Awake from whether its call-to-action entry is completed. A
 * missing entry counts as not completed, and invert flips the result.
 */
using UnityEngine;

public class CTAConditional : MonoBehaviour
{
	public GameObject target;

	public ConditionalCTA ctaType;

	public bool invert;

	private void Awake()
	{
		var show = false;
		if (UICTAController.CTAData.ContainsKey(ctaType))
		{
			bool completed = UICTAController.CTAData[ctaType].completed;
			show = invert ? !completed : completed;
		}
		else
		{
			show = invert;
		}

		if (null != target)
		{
            target.SetActive(show);
        }
	}
}
