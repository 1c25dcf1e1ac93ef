/*
 * Shows a dialog after the player returns from idle time and grants the picks and blocks earned
 * offline. CreateReward loads and instantiates the prefab, and SetReward computes the rewards.
 * BlockCalcResponse then either waits up to about four seconds for a pending cloud load or shows
 * the dialog at once. CompleteSetupAndShow fills the dialog and runs a two-stage intro animation
 * before a close click is accepted. A subscription or a completed rewarded ad doubles the reward,
 * and closing fades the dialog before Cleanup grants the rewards at most once and destroys the
 * object. While one dialog exists, the static RewardGUIActive flag makes CreateReward ignore
 * further requests.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using I2.Loc;
using TMPro;

public class UIReturnRewardScreen : MonoBehaviour
{
    /// <summary>
    /// True from successful instantiation until Cleanup, ForceClose or OnDestroy clears it;
    /// CreateReward does nothing while it is set.
    /// </summary>
    public static bool RewardGUIActive { get; private set;}
    private static readonly string prefabName = "UI/Base/UIReturnRewardScreen";
    private static int IdleSeconds;
    private static Biomes IdleRewardBiome;

    /// <summary>
    /// The cloud wait is 4 seconds polled every 0.1 seconds, which gives 40 checks in
    /// SpinDelayForCloudLoading.
    /// </summary>
    private const float syncSpinDelay = 4f;
    private const float syncSpinIter = .1f;

    private double rewardPicks = 0;
    private Biomes rewardBiome;
    private Dictionary<BlockIndex, int> rewardBlocks;
    /// <summary>
    /// Normally 1. It is set to 2 for subscribers or after a completed ad, and EarnRewards applies
    /// it to both picks and block counts.
    /// </summary>
    private int rewardMultiplier = 1;
    private List<UIReturnRewardItem> m_items = new List<UIReturnRewardItem>();
    /// <summary>
    /// Set by Cleanup, so a late CompleteSetupAndShow does not build a dialog that is being torn
    /// down.
    /// </summary>
    private bool cleanupFlag;
    /// <summary>
    /// Gate for OnCloseClick. It stays false until the intro finishes and becomes false again after
    /// the first close.
    /// </summary>
    private bool clickable;
    private bool skipBlockDraws;

    /// <summary>
    /// Guards EarnRewards so the rewards are granted at most once.
    /// </summary>
    private bool rewardRedeemed;

    //Objects
    public GameObject BackgroundClickBlocker;
    public GameObject rewardItemTemplate;

    //Canvas Groups
    public CanvasGroup BackgroundClickBlockerCG;
    public CanvasGroup ContentRootCG;
    public CanvasGroup biomeIdleTextCG;
    public CanvasGroup pickGainTextCG;
    public CanvasGroup AdbuttonCG;

    //Explicit Images
    public Image backgroundImage;
    public Image bannerImage;

    //Components
    public UIGridLayout gridLayout;
    public TextMeshProUGUI pickGainText;

    //Loc
    public Localize whileAwayText;
    public LocalizationParamsManager whileAwayTextParam;
    private const string locBiomeParam = "BIOME";

    //Ads
    public GameObject adButton;
    public GameObject adButtonUnavailableRoot;
    public CanvasGroup adButtonUnavailableTween;

    //Elite
    public GameObject doubleRewardEliteRoot;

    //Sync
    private Coroutine CloudSpinRoutine;

    /// <summary>
    /// The flag is set only after the instance is created and configured. A missing prefab or
    /// overlay therefore leaves it false, and a later call can try again.
    /// </summary>
    public static void CreateReward(int seconds, Biomes idleRewardBiome)
    {
        if (!RewardGUIActive)
        {
            IdleSeconds = seconds;
            IdleRewardBiome = idleRewardBiome;

            Object prefab = Resources.Load(prefabName);
            if (prefab && UIScreenManager.Instance.overLayer != null)
            {
                GameObject rewardScreenObject = Instantiate(prefab, UIScreenManager.Instance.overLayerMax) as GameObject;
                if (rewardScreenObject)
                {
                    rewardScreenObject.GetComponent<UIReturnRewardScreen>().SetReward(IdleSeconds, IdleRewardBiome);
                    RewardGUIActive = true;
                }
            }
        }
    }

    void Awake()
    {
        //Obviously defaults inactive / transparent until grabbing reward data
        BackgroundClickBlocker.SetActive(false);
        ContentRootCG.alpha = 0;
        adButton.SetActive(false);
    }

    void OnDestroy()
    {
        // Unsubscribes the ad handlers even when the object is destroyed without Cleanup, so the
        // static ad events keep no reference to it.
        RewardGUIActive = false;
        AdsController.AdCompletedEvent -= OnAdSuccess;
        AdsController.AdFailedEvent -= OnAdFail;
        AdsController.AdClosedEvent -= KillClickBlock;
    }

    private void SetReward(int seconds, Biomes idleRewardBiome)
    {
        rewardBiome = idleRewardBiome;
        seconds = Mathf.Min(seconds, GameBalance.gameBalance.MaxBackgroundProductionSeconds); // a week at most is paid
        rewardPicks = GameData.CalculatePicksGainFromOfflineSeconds(seconds);
        // Block rewards come from the current biome, not from idleRewardBiome, which is used only
        // for the displayed biome name.
        BlockCalcResponse(BiomeController.CurrentBiome.BackgroundBlocks(seconds));
    }

    private void BlockCalcResponse(Dictionary<BlockIndex, int> blockDict)
    {
        rewardBlocks = blockDict;

        //Start Spin Delay (when applicable)
        if (GameData.accountSyncedFB && !PFCloudSave.PFLoadSkipped)
        {
            // For a synced account with a cloud load still pending, display is delayed so the load
            // has time to finish or be skipped.
            CloudSpinRoutine = StartCoroutine(SpinDelayForCloudLoading());
        }
        //Skip Delay
        else
        {
            CompleteSetupAndShow();
        }
    }

    private System.Collections.IEnumerator SpinDelayForCloudLoading()
    {
        // Math.Round(4 / 0.1) gives 40 cycles of 0.1 seconds. The dialog shows as soon as the load
        // is skipped, or after the last cycle.
        int totalCycles = Mathf.RoundToInt(syncSpinDelay / syncSpinIter);

        WaitForSeconds spinDelayIterSeconds = new WaitForSeconds(syncSpinIter);

        //Exit on cancel
        for (int i = 0; i < totalCycles; i++)
        {
            if(PFCloudSave.PFLoadSkipped)
            {
                CompleteSetupAndShow();
                yield break;
            }

            yield return spinDelayIterSeconds;
        }

        //Complete on timeout
        CompleteSetupAndShow();
    }

    private void CompleteSetupAndShow()
    {
        // If Cleanup has already run, for example through ForceClose during the cloud wait,
        // nothing is shown.
        if (!cleanupFlag)
        {
            //Prep dialog components
            BackgroundClickBlocker.SetActive(true);
            PopupSetup();

            //HUD Disable (fallback)
            mainGUI.ToggleGUIState(mainGUI.GUIState.IdleReward, true);

            //Start with background
            AnimateInPartOne();
        }
    }

    public static void ForceClose()
    {
        // When no active screen component is found, only the flag is cleared and no rewards are
        // granted here.
        UIReturnRewardScreen rewardScreen = UIScreenManager.Instance.GetActiveScreenComponent<UIReturnRewardScreen>();
        if (rewardScreen != null)
        {
            rewardScreen.Cleanup();
        }
        else
        {
            RewardGUIActive = false;
        }
    }

    public static bool EnoughSecondsToShow(int seconds)
    {
        // 900 seconds is 15 minutes of absence.
        return seconds >= 900;
    }

    public void OnCloseClick()
    {
        if (clickable)
        {
            // Cleared before animating, so repeated clicks or ad callbacks cannot start a second
            // close.
            clickable = false;
            CloseRewardGUIAni();
        }
    }

    void AdCheck()
    {
        //Ad Supplier Switch
        if (AdsController.IsAdReady(AdsController.AdPlacements.IdleReward))
        {
            //if ad = valid, hide and disable
            if (adButtonUnavailableRoot != null)
            {
                adButtonUnavailableRoot.SetActive(false);
            }
        }
        //if gameObject is valid, retry
        else if (this.gameObject != null)
        {
            // Polls once a second until an ad is ready, then hides the unavailable overlay.
            Invoke("AdCheck", 1f);
        }
    }

    public void OnAdButtonClick()
    {
        UIScreenManager.Instance.RegisterClickBlockSource("IdleAdView");
        // Unsubscribing before subscribing keeps each handler registered only once, even if the
        // button is pressed repeatedly.
        AdsController.AdCompletedEvent -= OnAdSuccess;
        AdsController.AdClosedEvent -= KillClickBlock;
        AdsController.AdFailedEvent -= OnAdFail;
        AdsController.AdCompletedEvent += OnAdSuccess;
        AdsController.AdClosedEvent += KillClickBlock;
        AdsController.AdFailedEvent += OnAdFail;
        AdsController.ShowAdForPlacement(AdsController.AdPlacements.IdleReward);
    }

    private void OnAdSuccess(AdsController.AdPlacements adPlacement)
    {
        // The completion event is shared, so completions for other placements are ignored.
        if (adPlacement != AdsController.AdPlacements.IdleReward)
        {
            return;
        }

        // Input on the content is shut off before closing. The doubled multiplier set below is
        // read only later, when Cleanup calls EarnRewards after the close animation.
        if (ContentRootCG != null)
        {
            ContentRootCG.interactable = false;
            ContentRootCG.blocksRaycasts = false;
        }

        //Ad event cleanup
        AdCleanup();

        //Double reward
        rewardMultiplier = 2;

        //Send to cleanup
        OnCloseClick();
        
    }

    /// <summary>
    /// Takes no placement, so any ad failure while subscribed closes the dialog with the multiplier
    /// left unchanged.
    /// </summary>
    private void OnAdFail()
    {
        if (ContentRootCG != null)
        {
            ContentRootCG.interactable = false;
            ContentRootCG.blocksRaycasts = false;
        }
        
        //Ad event cleanup
        AdCleanup();

        //Send to cleanup
        OnCloseClick();
    }
    
    private void KillClickBlock()
    {
        UIScreenManager.Instance.UnregisterClickBlockSource("IdleAdView");
    }

    private void AdCleanup()
    {
        AdsController.AdCompletedEvent -= OnAdSuccess;
        AdsController.AdFailedEvent -= OnAdFail;
        AdsController.AdClosedEvent -= KillClickBlock;
        // Releases the click block registered in OnAdButtonClick, along with the event handlers.
        UIScreenManager.Instance.UnregisterClickBlockSource("IdleAdView");
    }

    private void PopupSetup()
    {
        //Ensure block dictionary
        if (rewardBlocks == null)
        {
            // With an empty dictionary, a null result from BackgroundBlocks falls into the
            // picks-only branch below.
            rewardBlocks = new Dictionary<BlockIndex,int>();
        }

        //Biome name
        if (null != whileAwayTextParam)
        {
            whileAwayTextParam.SetParameterValue(locBiomeParam, Localizer.GetLocalString(rewardBiome));
        }

        if (null != pickGainText)
        {
            // The n0 format adds group separators and drops decimals; for example, 12345.6 shows
            // as +12,346 picks in an English culture.
            pickGainText.text = "+" + string.Format("{0:n0}", rewardPicks) + " picks";
        }

        //Failsafe
        if (rewardBlocks == null)
        {
            skipBlockDraws = true;
            return;
        }

        //No blocks earned, show picks only
        if (rewardBlocks.Count < 1 && null != whileAwayText)
        {
            // This branch is taken only when whileAwayText is assigned; otherwise the loop below
            // runs over an empty dictionary and creates no items.
            whileAwayText.SetTerm("UI_POPUP/HOPPER_AWAY_PICKS_INFO");
            skipBlockDraws = true;
            return;
        }

        //Safety first
        if (m_items != null)
        {
            m_items.Clear();
        }
        else
        {
            m_items = new List<UIReturnRewardItem>();
        }

        if (null != rewardItemTemplate && null != gridLayout)
        {
            //Populate blocks
            foreach (KeyValuePair<BlockIndex, int> rewardKeyPair in rewardBlocks)
            {
                Transform rewardItemInst = Instantiate(rewardItemTemplate).GetComponent<Transform>();
                // Passing false for worldPositionStays keeps the template's local layout values
                // under the grid.
                rewardItemInst.SetParent(this.gridLayout.transform, false);

                if (null == rewardItemInst)
                {
                    continue;
                }

                //Set Parent
                if (null != gridLayout)
                {
                    gridLayout.AddObject(rewardItemInst);
                }

                //Set Data
                UIReturnRewardItem uiItem = rewardItemInst.GetComponent<UIReturnRewardItem>();
                // Blocks missing from BlockDataDict still get an instance, which keeps the
                // template's default visuals.
                if (null != uiItem && BlockLevelManager.BlockDataDict.ContainsKey(rewardKeyPair.Key))
                {
                    if (null != uiItem.blockImage)
                    {
                        uiItem.blockImage.sprite = BlockLevelManager.BlockDataDict[rewardKeyPair.Key].Icon;
                    }

                    if (null != uiItem.countText)
                    {
                        uiItem.countText.text = rewardKeyPair.Value.ToString();
                    }

                    if (null != uiItem.blockTextLoc)
                    {
                        uiItem.blockTextLoc.SetTerm(Localizer.GetTermKey(BlockLevelManager.BlockDataDict[rewardKeyPair.Key].BlockType));
                    }
                }

                //Add to list
                m_items.Add(uiItem);
            }
        }

        //Balance rows
        if (null != gridLayout)
        {
            // Rows are balanced after every item has been added, so the balancing sees the final
            // count.
            gridLayout.BalanceRows();
        }
    }

    private void AnimateInPartOne()
    {
        AudioManager.Play(ResourceManager.AudioLabel.GUISlam, 0.25f);

        //Gradually down-lite the background screen
        SetColorAlphaZero(backgroundImage);

        //Set all appropriate alpha states zero
        biomeIdleTextCG.alpha = 0;
        pickGainTextCG.alpha = 0;

        //Tween root content in
        ContentRootCG.alpha = 1;
        adButton.SetActive(true);
        // Subscribers, whether current or subscribed at the last save, get the doubled reward
        // automatically, and the ad button is replaced by the elite badge.
        if (SubscriptionIAPController.IsSubscribed || SubscriptionIAPController.LastSaveSubscribed)
        {
            adButton.SetActive(false);
            doubleRewardEliteRoot.SetActive(true);

            rewardMultiplier = 2;
        }
        else if (!AdsController.IsAdReady(AdsController.AdPlacements.IdleReward))
        {
            adButtonUnavailableRoot.SetActive(true);
            // Pulses the unavailable overlay indefinitely; AdCheck hides it once an ad is ready.
            LeanTween.alphaCanvas(adButtonUnavailableTween, 1f, 2f).setLoopPingPong(-1);
            Invoke("AdCheck", 1f);
        }

        LeanTween.alpha(backgroundImage.rectTransform, .8f, 1).setEase(LeanTweenType.easeOutSine);

        //Tween banner slam
        bannerImage.rectTransform.localScale = Vector3.one * 2f;

        //Tween pop in
        LeanTween.scale(bannerImage.rectTransform, Vector3.one, 1f).setEase(LeanTweenType.easeOutBounce);

        // Part two starts at 0.8 seconds, shortly before the 1 second banner and background tweens
        // end.
        Invoke("AnimateInPartTwo", 0.8f);
    }

    private void AnimateInPartTwo()
    {
        LeanTween.alphaCanvas(pickGainTextCG, 1f, 1f).setEase(LeanTweenType.easeOutSine);
        LeanTween.alphaCanvas(biomeIdleTextCG, 1f, 1f).setEase(LeanTweenType.easeOutSine);
        LeanTween.alphaCanvas(AdbuttonCG, 1f, 1f).setEase(LeanTweenType.easeOutSine).setDelay(0.5f);

        //Tween block draws if able
        float delayDelta = 0.08f;
        if (!skipBlockDraws)
        {
            // Each item starts rotated 30 degrees and spins back to upright while fading in,
            // staggered by 0.08 seconds per index.
            float loopYawStart = 30;
            for (int i = 0; i < m_items.Count; i++)
            {
                float delay = i * delayDelta;

                //Position rotation
                Vector3 rotVec = m_items[i].transform.localEulerAngles;
                rotVec.z = loopYawStart;
                m_items[i].transform.localEulerAngles = rotVec;

                //Tween to center
                LeanTween.rotateLocal(m_items[i].gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine).setDelay(delay);
                LeanTween.alphaCanvas(m_items[i].alphaGroup, 1f, 0.5f).setEase(LeanTweenType.easeOutSine).setDelay(delay);
            }
        }

        //Make clickable only after all blocks drawn
        Invoke("MakeClickable", m_items.Count * delayDelta);
    }

    /// <summary>
    /// Invoked after the item count times 0.08 seconds. With 5 items that is 0.4 seconds, when the
    /// last item's tween has just started; with no items the delay is zero.
    /// </summary>
    private void MakeClickable()
    {
        clickable = true;
    }

    private void CloseRewardGUIAni()
    {
        // Cleanup is scheduled 2 seconds later, after the 1 second background fade and the 0.5
        // second content fade have finished.
        LeanTween.alpha(backgroundImage.rectTransform, 0, 1f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.alphaCanvas(ContentRootCG, 0f, 0.5f);
        UIScreenManager.Instance.UnregisterClickBlockSource("ReturnReward");
        // Stops the blocker from catching input during the fade-out.
        BackgroundClickBlockerCG.blocksRaycasts = false;

        //Cleanup after anims
        Invoke("Cleanup", 2f);
    }

    private void DelayedEarn()
    {
        EarnRewards();
    }

    private void EarnRewards()
    {
        if (!rewardRedeemed)
        {
            rewardRedeemed = true;

            //Multipler fixup
            if (rewardMultiplier > 1)
            {
                // Example with a multiplier of 2: 150 picks and 4 of a block become 300 picks and
                // 8 of that block.
                rewardPicks *= rewardMultiplier;
                if (rewardBlocks != null)
                {
                    // The keys are copied first, so values can be reassigned without enumerating
                    // the dictionary that is being written to.
                    List<BlockIndex> rewardIndicies = new List<BlockIndex>(rewardBlocks.Keys);
                    foreach (BlockIndex k in rewardIndicies)
                    {
                        rewardBlocks[k] *= rewardMultiplier;
                    }
                }
            }

            //Rewards (picks)
            GameData.EarnPicks(rewardPicks);
            rewardPicks = 0;

            //Rewards (blocks)
            if (rewardBlocks != null)
            {
                foreach (BlockIndex blockIndex in rewardBlocks.Keys)
                {
                    GameData.AddBlockToInventory(blockIndex, rewardBlocks[blockIndex], false, 1, false);
                }

                rewardBlocks.Clear();
            }
        }
    }

    private void Cleanup()
    {
        // Rewards are granted before the object is destroyed, so closing through ForceClose also
        // pays out, even if the dialog was never shown.
        cleanupFlag = true;

        //Clean sync
        if (CloudSpinRoutine != null)
        {
            // Stopping the wait keeps it from calling CompleteSetupAndShow after teardown.
            StopCoroutine(CloudSpinRoutine);
            CloudSpinRoutine = null;
        }

        //Grant rewards
        EarnRewards();
        
        UIScreenManager.Instance.UnregisterClickBlockSource("ReturnReward");
        RewardGUIActive = false;
        Destroy(gameObject);
    }

    private void SetColorAlphaZero(Graphic g)
    {
        Color alpha = g.color;
        alpha.a = 0;
        g.color = alpha;
    }
}
