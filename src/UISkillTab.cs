/*
 * Drives the skill-point progress area of a tab and activates or deactivates its skill trees along
 * with the tab. Activation refreshes the area, subscribes RefreshSkillPointArea to the
 * controller's skill-point change event and turns on per-frame work; deactivation reverses all
 * three. RefreshSkillPointArea stores the next point's cost in picksTarget, and Update tracks
 * GameData.currentPicks against it. Once the target is reached, CompleteProgressBar sets
 * enoughPicks, which stops the frame work. The click handlers buy a point or open the reset popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISkillTab : UISubcanvas
{
    public UITabArrowIndicator tabController;
    public GameObject ResetButtonRoot;
    public GameObject SkillPointProgPercentRoot;
    public CanvasGroup resetbuttonCG;
    public CanvasGroup unlockButtonCG;
    public Button UnlockButton;
    public Button[] TreeTabButtons;
    public UIBarFill SkillPointProgressBar;
    public UIPopColorAnimation skillPointsCountPopAni;
    public TextMeshProUGUI SkillPointCount;
    public TextMeshProUGUI SkillPointCost;
    public TextMeshProUGUI SkillPointProgPercent;
    public UISkillTree[] trees;

    bool useUpdate = false;
    /// <summary>
    /// Becomes true once current picks reach picksTarget. Update then does nothing until
    /// RefreshSkillPointArea finds picks below a new target.
    /// </summary>
    bool enoughPicks = false;
    double picksTarget = 0;
    int resetButtonErrorCount = 0;

    protected override void Activate()
    {
        base.Activate();

        for (int i = 0; i < trees.Length; i++)
        {
            trees[i].Activate();
        }

        RefreshSkillPointArea();

        // The area is filled first and subscribed after, so every later skill-point change re-runs
        // the same refresh.
        SkillController.Instance.SkillPointsChanged += RefreshSkillPointArea;

        useUpdate = true;
    }

    protected override void Deactivate()
    {
        base.Deactivate();

        // The instance is null-checked before unsubscribing, but the trees and the info popup are
        // torn down either way.
        if (SkillController.Instance != null)
            SkillController.Instance.SkillPointsChanged -= RefreshSkillPointArea;

        for (int i = 0; i < trees.Length; i++)
        {
            trees[i].Deactivate();
        }

        useUpdate = false;

        UIScreenManager.Instance.DestroyScreen("UISkillInfoPopup");
    }

    private void Update()
    {
        if (!useUpdate)
            return;

        if (enoughPicks)
            return;

        if (GameData.currentPicks < picksTarget)
        {
            double picksPercent = GameData.currentPicks / picksTarget;
            // The bar has a floor of 3%. For example, 1 pick toward 100 gives 0.01, but the bar
            // shows 0.03.
            SkillPointProgressBar.SetBarFillPercent(System.Math.Max(0.03f, (float)picksPercent));

            // Holds values just short of complete at 0.99 so the label cannot read 100% early.
            // Without it, 0.996 would round to 1.00 and print "100%"; with it, the label prints
            // "99%".
            if (picksPercent > 0.99 && picksPercent < 1)
            {
                picksPercent = 0.99;
            }
            
            // Rounded to two places with a floor of 0.01, so the label shows at least "1%".
            double roundedValue = System.Math.Max(0.01, System.Math.Round(picksPercent, 2));

            if (roundedValue != skillPercentDub)
            {
                skillPercentDub = roundedValue;
                SkillPointProgPercent.text = string.Format("{0:#0%}", skillPercentDub);
            }
            return;
        }
        else
        {
            CompleteProgressBar();
        }
    }

    /// <summary>
    /// Starts at -1, which Update never produces, so the first tracked frame always writes the
    /// label.
    /// </summary>
    double skillPercentDub = -1;

    void RefreshSkillPointArea()
    {
        this.picksTarget = SkillController.Instance.NextSkillPointCost;

        SkillPointCost.text = SkillController.Instance.NextSkillPointCostString;
        SkillPointCount.text = GameData.skillPointsPending.ToString();

        // Below the target, enoughPicks is cleared so that Update resumes driving the bar and the
        // percentage.
        if (GameData.currentPicks < picksTarget)
        {
            enoughPicks = false;
            SkillPointProgPercentRoot.SetActive(true);
        }
        else
        {
            CompleteProgressBar();
        }

        // The reset button shows once at least 5 points have been earned and hides below that. It
        // is toggled only when its state differs.
        if (GameData.skillPointsEarned >= 5 && !ResetButtonRoot.activeSelf)
        {
            ResetButtonRoot.SetActive(true);
        }
        else if (GameData.skillPointsEarned < 5 && ResetButtonRoot.activeSelf)
        {
            ResetButtonRoot.SetActive(false);
        }

        unlockButtonCG.gameObject.SetActive(enoughPicks);

        // The pending count turns red when no unspent points remain.
        if (GameData.skillPointsPending == 0)
        {
            SkillPointCount.color = Color.red;
        }
        else
        {
            SkillPointCount.color = Color.white;
        }
    }

    void CompleteProgressBar()
    {
        enoughPicks = true;
        SkillPointProgPercentRoot.SetActive(false);
        SkillPointProgressBar.SetBarFillPercent(1f);
        unlockButtonCG.gameObject.SetActive(true);
        unlockButtonCG.alpha = 1;
    }

    public void UnlockSkillPointClick()
    {
        // Feedback plays only when the purchase reports success. A failed purchase does nothing
        // here.
        if (SkillController.Instance.PurchaseSkillPoint())
        {
            AudioManager.Play(ResourceManager.AudioLabel.SkillPointUnlock);
            SkillPointCount.color = Color.white;
            skillPointsCountPopAni.DoAnimation();
        }
    }

    public void ResetButtonClicked()
    {
        bool hasSkillsInvested = false;

        // Any skill level above zero counts as invested, except at index 30.
        for (int i = 0; i < GameData.skillLevels.Length; i++)
        {
            if (GameData.skillLevels[i] > 0 && i != 30)
            {
                hasSkillsInvested = true;
                break;
            }
        }

        if (!hasSkillsInvested)
        {
            // Every failure plays the error sound. Failures accumulate across presses and are not
            // cleared by success, and the third failure since the last popup shows a flyby and
            // restarts the count.
            resetButtonErrorCount++;

            AudioManager.Play(ResourceManager.AudioLabel.GenericError);

            if (resetButtonErrorCount > 2)
            {
                resetButtonErrorCount = 0;
                ResourceManager.PopupViewController.ShowPopup(new FlybyPopup("Woah there!", "Spend all your Skill Points first!", 2.5f));
            }

            return;
        }

        UIScreenManager.Instance.Show("SkillTreeResetPopup");
    }
}
