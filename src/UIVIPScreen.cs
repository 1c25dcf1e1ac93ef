/*
 * A subscription status screen. On show it animates a loading label, calls
 * PFServerTime.CheckPFUnixTime with a callback, and starts a repeating timer that refreshes the
 * expiry text. When the server time arrives and the screen has not been hidden, it shows the
 * expiry, fills the runic bar and crossfades from the loading group to the main group. Update
 * shows the countdown to the next refill every frame, and the buttons collect queued runic, copy a
 * generated Discord link or reveal an input holding that link. Started tweens are recorded so
 * OnDestroy can cancel them.
 */
using DarkTonic.MasterAudio;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class UIVIPScreen : UIScreenManager.UIScreen
{
    public CanvasGroup loadingGroup;
    public CanvasGroup mainGroup;
    public CanvasGroup linkCopygroup;
    public CanvasGroup inputGroup;
    public RectTransform backgroundRT;
    public TextMeshProUGUI loadingText;
    public TextMeshProUGUI nextRunicText;
    public TextMeshProUGUI runicCountText;
    public LocalizationParamsManager eliteExpireParams;
    public Localize eliteExpire;
    public Image runicBarFillImage;
    public Button collectRunicButton;
    public Button notWorkingButton;
    public GameObject discordCodeInputRoot;
    public Text discordCodeText;
    public InputField discordCodeInputField;
    
    private Coroutine m_loadingTextRoutine;
    private LTDescr m_linkCopiedLT;
    /// <summary>
    /// Each tween added here is cancelled in OnDestroy; entries are never removed.
    /// </summary>
    private List<LTDescr> m_tweens = new List<LTDescr>();
    private string m_currDiscordLink;
    /// <summary>
    /// Once Hide has set this, a late server-time callback leaves the view untouched; Show does not
    /// clear it.
    /// </summary>
    private bool dismissed;

    public override void Show()
    {
        base.Show();
        m_loadingTextRoutine = StartCoroutine(DoLoadingText());
        PFServerTime.CheckPFUnixTime(false, OnPFServerTimeGet);
        // The timer is registered under the key UIVIPSCREEN, the same key OnDestroy uses to stop
        // and unsubscribe it.
        TimerController.AddStartTimer("UIVIPSCREEN", 0, 1f, true, UpdateTimeExpiration);

        // The expiry label stays hidden until OnPFServerTimeGet turns it back on.
        eliteExpire.gameObject.SetActive(false);
    }

    public override void Hide()
    {
        dismissed = true;
        base.Hide();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        for (int i=0; i < m_tweens.Count; ++i)
        {
            LeanTween.cancel(m_tweens[i].uniqueId);
        }

        TimerController.StopAndUnsubscribe("UIVIPSCREEN", UpdateTimeExpiration);
    }

    private void OnPFServerTimeGet()
    {
        if (!dismissed)
        {
            eliteExpire.gameObject.SetActive(true);
            UpdateTimeExpiration();
            UpdateView();
            // The loading group fades out over 0.25s after a 0.5s delay; only then does the main
            // group fade in and the loading-dots coroutine stop.
            var lt = LeanTween.alphaCanvas(loadingGroup, 0f, 0.25f).setEase(LeanTweenType.easeInSine).setDelay(0.5f).setOnComplete(
                    () =>
                {
                    LeanTween.alphaCanvas(mainGroup, 1.0f, 0.25f).setEase(LeanTweenType.easeOutSine);
                    if (m_loadingTextRoutine != null)
                        StopCoroutine(m_loadingTextRoutine);
                });
            m_tweens.Add(lt);
        }
        
    }
    
    void UpdateView()
    {
        int runicInQueue = EliteSubController.GetRunicInQueue();
        // The fill is the queued amount over 100, so 40 queued gives 0.4; Image clamps fillAmount
        // to the 0 to 1 range.
        int dripRunicAmount = 100;
        float fillAmount = (float)runicInQueue / (float)dripRunicAmount;
        runicBarFillImage.fillAmount = fillAmount;
        // Collecting is possible only while at least one runic is queued.
        collectRunicButton.interactable = runicInQueue > 0;

        runicCountText.text = "x" + runicInQueue;
    }

    void UpdateTimeExpiration()
    {
        var timeDifference = EliteSubController.GetEliteExpirationTimeSpan();
        // A positive remaining time shows the expires-in term with a formatted duration; zero or a
        // negative time shows the expired term.
        if (timeDifference.TotalSeconds > 0)
        {
            eliteExpire.SetTerm("UI_POPUP/ELITE_EXPIRES_IN");
            eliteExpireParams.SetParameterValue("NUM", FentetixNew.UIUtility.SecondsToTimeCharString((int)timeDifference.TotalSeconds, true, false, true), true);
        }
        else
        {
            eliteExpire.SetTerm("UI_POPUP/ELITE_EXPIRED");
        }
    }

    void Update()
    {
        // Only the Hours, Minutes and Seconds parts are printed, so a gap of 1 day 2 hours shows
        // as 02:00:00.
        TimeSpan timeDifference = EliteSubController.GetNextDripTime() - DateTime.Now;
        if(timeDifference.TotalSeconds > 0) { 
            nextRunicText.text = ScriptLocalization.Get("UI_POPUP/ELITE_NEXT_REFILL") + string.Format("{0:D2}:{1:D2}:{2:D2}", timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);
        }
        else
        {
            nextRunicText.text = "";
        }
    }

    IEnumerator DoLoadingText()
    {
        while (true)
        {
            // The label cycles ".", "..", "...", "...." and then resets to ".", advancing one step
            // every 0.5s.
            if (loadingText.text.Length > 3)
            {
                loadingText.text = ".";
            }
            else
            {
                loadingText.text = loadingText.text + ".";
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator DoNextTime()
    {
        while(true)
        {
            yield return null;
        }
    }

    public void OnCollectRunicButton()
    {
        // The button is disabled first, and the count is read before CollectRunicInQueue so the
        // reward shows the amount actually collected.
        collectRunicButton.interactable = false;
        int collectRunicCount = EliteSubController.GetRunicInQueue();
        EliteSubController.CollectRunicInQueue();
        // The bar drains from its current fill to 0 over 1 second.
        var lt = LeanTween.value(runicBarFillImage.fillAmount, 0f, 1f).setEase(LeanTweenType.easeInSine).setOnUpdate(
                    (float f) => {
                        runicBarFillImage.fillAmount = f;
                    });
        m_tweens.Add(lt);
        runicCountText.text = "x0";
        // The reward animation opens only if something was collected, and its count is set after
        // the screen has been shown.
        if (collectRunicCount > 0)
        {
            UIScreenManager.Instance.Show(UIRunicRewardAnimation.PrefabScreenName);

            UIScreenManager.Instance.GetScreenComponent<UIRunicRewardAnimation>().SetRunicCount(collectRunicCount);
        }
    }

    public void OnCopyCodeButton()
    {
        // The link is generated once and then reused by both the copy and not-working buttons.
        if (string.IsNullOrEmpty(m_currDiscordLink))
        {
            m_currDiscordLink = SubscriptionIAPController.GenerateDiscordLink(false, false);
        }
        UniClipboard.SetText(m_currDiscordLink);

        // Any notice tween still running is cancelled, so repeated taps restart the fade instead
        // of stacking tweens.
        if(m_linkCopiedLT != null)
        {
            LeanTween.cancel(m_linkCopiedLT.uniqueId);
            m_linkCopiedLT = null;
        }

        float fadeTime = 0.25f;
        // The notice fades in over 0.25s, holds for 1.5s, fades out over 0.25s, and then clears
        // the handle.
        m_linkCopiedLT = LeanTween.alphaCanvas(linkCopygroup, 1.0f, fadeTime).setEase(LeanTweenType.easeInSine).setOnComplete(
                    () =>
                    {
                        m_linkCopiedLT = LeanTween.alphaCanvas(linkCopygroup, 0f, fadeTime).setEase(LeanTweenType.easeInSine).setDelay(1.5f).setOnComplete(
                            () => { m_linkCopiedLT = null; });
                    });
        m_tweens.Add(m_linkCopiedLT);
    }

    public void OnNotWorkingButton()
    {
        if (string.IsNullOrEmpty(m_currDiscordLink))
        {
            m_currDiscordLink = SubscriptionIAPController.GenerateDiscordLink(false, false);
        }
        discordCodeText.text = m_currDiscordLink;
        discordCodeInputField.text = m_currDiscordLink;

        // The button is disabled so the background can grow only once.
        notWorkingButton.interactable = false;

        float t = 0.25f;
        Rect inputRect = (inputGroup.transform as RectTransform).rect;
        // The background grows by the input's height plus 15 over 0.25s, and the input group is
        // then shown and faded in over 0.5s.
        var lt = LeanTween.size(backgroundRT, new Vector2(backgroundRT.sizeDelta.x, backgroundRT.sizeDelta.y + inputRect.height + 15), t).setEase(LeanTweenType.easeInSine).setOnComplete(
            () => { 
                inputGroup.gameObject.SetActive(true);
                var lt2 = LeanTween.alphaCanvas(inputGroup, 1.0f, 0.5f).setEase(LeanTweenType.easeInSine);
                m_tweens.Add(lt2);
            });
        m_tweens.Add(lt);
    }

    /// <summary>
    /// Any edit is overwritten with the stored link, so the field always shows the link.
    /// </summary>
    public void OnInputFieldChange()
    {
        discordCodeText.text = m_currDiscordLink;
        discordCodeInputField.text = m_currDiscordLink;
    }
}
