using UnityEngine;

/// <summary>
/// A quest row of the quest tab. Its track button follows the quest on the HUD; the last tracked
/// quest cannot be untracked.
/// </summary>
public class UIQuestRow : MonoBehaviour
{
    /// <summary>Shown while the quest is tracked (the track button's tick).</summary>
    public GameObject trackedIndicator;

    /// <summary>The quest's progress: its count (done/required) and its bar.</summary>
    public TMPro.TextMeshProUGUI progressText;
    public UIBarFill progressBar;

    public bool currentlyTracked { get; set; }

    protected bool viewActive;

    public virtual void ActivateView()
    {
        viewActive = true;
    }

    public virtual void DeactivateView()
    {
        viewActive = false;
    }

    /// <summary>While its view is active the row follows the quest's progress.</summary>
    void Update()
    {
        if (viewActive)
            UpdateView();
    }

    public virtual void UpdateView()
    {
        if (trackedIndicator != null)
            trackedIndicator.SetActive(currentlyTracked);
    }

    /// <summary>Shows the quest's progress: done out of required, and the bar filled to that share.</summary>
    protected void ShowProgress(int done, int required)
    {
        done = Mathf.Min(done, required);
        if (progressText != null)
            progressText.text = done + "/" + required;
        if (progressBar != null)
            progressBar.SetBarFillPercent((float)done / required);
    }

    /// <summary>
    /// The track button: untracks when another quest stays tracked (else plays the error sound),
    /// or tracks (the tab has QUEST_TRACK_MAX rows, so the maximum holds). The tab's count is then updated.
    /// </summary>
    public void ToggleTracking()
    {
        UIQuestTab tab = UIQuestTab.Instance;
        if (currentlyTracked)
        {
            if (tab != null && !tab.CanUntrackQuest(this))
            {
                AudioManager.Play(ResourceManager.AudioLabel.GenericError);
                return;
            }
            currentlyTracked = false;
        }
        else
        {
            currentlyTracked = true;
        }
        UpdateView();
        if (tab != null)
            tab.UpdateTrackingQuests();
    }
}
