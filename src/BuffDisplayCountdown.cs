/*
 * Keeps a buff panel and timer label in step with the controller's current buff. It subscribes and
 * draws once in Awake, redraws on each state update and unsubscribes on destroy.
 */
using UnityEngine;
using TMPro;

public class BuffDisplayCountdown : MonoBehaviour
{
    public BuffDisplay buffDisplay;
    public TextMeshProUGUI timerCountdownText;

    void Awake()
    {
        // Removing before adding keeps the handler from being registered twice.
        BuffEventController.instance.OnBuffStateUpdated -= UpdateDisplay;
        BuffEventController.instance.OnBuffStateUpdated += UpdateDisplay;
        UpdateDisplay();
    }

    private void OnDestroy()
    {
        // The singleton may already be gone at teardown, so it is checked first.
        if (BuffEventController.instance != null)
            BuffEventController.instance.OnBuffStateUpdated -= UpdateDisplay;
    }

    private void UpdateDisplay()
    {
        if (BuffEventController.currentBuffStatusEffect != null)
        {
            WeightedBuffStatusEffect weightedBuffStatusEffect = BuffEventController.currentBuffStatusEffect.GetWeightedBuffStatusEffect();

            if (buffDisplay)
            {
                buffDisplay.SetData(weightedBuffStatusEffect);
            }

            // Remaining seconds are truncated to whole seconds; no buff or no time left clears the
            // label.
            if (BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive > 0)
            {
                timerCountdownText.text = GUIUtil.SecondsToMinutesPrettyString((int)BuffEventController.currentBuffStatusEffect.remainingTimeToBeActive);
            }
            else
            {
                timerCountdownText.text = "";
            }
        }
        else
        {
            timerCountdownText.text = "";
        }
    }
}
