/*
 * Drives a popup that takes a typed code, grows to reveal the input field, sends the code through
 * AMPCodes, and shows a waiting state and then a result. Layout changes are not tweened on the
 * RectTransforms directly. Each graphic gets an LTRect proxy in m_tweenRects, LeanTween animates
 * those proxies, and UpdateAnims copies their height or alpha back onto the UI every frame for 0.6
 * seconds. InitTweenRects must have run before EnterCodeAction or RedeemCode index the dictionary;
 * Start and Show both call it. The result sequence runs on GameLogic's coroutine host and returns
 * to the root screen only on success.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PlayFab;
using PlayFab.ClientModels;
using I2.Loc;

public class UIRedeemCodePopup : UIScreenManager.UIScreen
{
	/// <summary>
	/// Tween duration in seconds. It is shorter than the 0.6 second copy window in UpdateAnims, so
	/// each tween's end value is copied onto the UI before that window closes.
	/// </summary>
	private const float aniSpeed = .35f;

	public Graphic backgroundGraphic;
	public Graphic inputFieldGraphic;
	public Graphic cancelButtonGraphic;
	public Graphic submitButtonGraphic;
	public Graphic enterCodeButtonGraphic;

	public TextMeshProUGUI dotsText;
	public Localize titleTextLoc;
	public InputField codeInput;
	public Button submitButton;

	/// <summary>
	/// Set by ShowResult when a server response arrives; AnimateDots checks it on each half-second
	/// tick and exits once it is true.
	/// </summary>
	private bool m_serverCallOver = false;

	/// <summary>
	/// Per-graphic tween proxies. For the background only the proxy's height is read back, as a
	/// bottom offset; for every other graphic only its alpha is read back.
	/// </summary>
	private Dictionary<Graphic, LTRect> m_tweenRects = new Dictionary<Graphic, LTRect>();

	void Start()
	{
		InitTweenRects();
	}

	public override void Show()
	{
		base.Show();

		// Clears and re-reads the proxies from the current rects, so each show starts from the
		// present layout.
		InitTweenRects();
		titleTextLoc.SetTerm("UI_POPUP/AMP_ENTER_TITLE");

		//Set state
		Color alphaColor = inputFieldGraphic.color;
		// The input field starts fully transparent; EnterCodeAction fades it to full alpha through
		// its proxy.
		alphaColor.a = 0;
		inputFieldGraphic.color = alphaColor;
		enterCodeButtonGraphic.gameObject.SetActive(true);
		submitButtonGraphic.gameObject.SetActive(false);
		dotsText.gameObject.SetActive(false);
	}

	private void InitTweenRects()
	{
		m_tweenRects.Clear();

		LTRect bgRect = UGUItoLeanTween.RectTransformToLTRect(backgroundGraphic.rectTransform);
		bgRect.width = backgroundGraphic.rectTransform.anchorMin.x;
		bgRect.height = backgroundGraphic.rectTransform.anchorMax.y;
		m_tweenRects.Add(backgroundGraphic, bgRect);

        m_tweenRects.Add(inputFieldGraphic, UGUItoLeanTween.RectTransformToLTRect(inputFieldGraphic.rectTransform));
		m_tweenRects.Add(cancelButtonGraphic, UGUItoLeanTween.RectTransformToLTRect(cancelButtonGraphic.rectTransform));
		
		LTRect submitRect = UGUItoLeanTween.RectTransformToLTRect(submitButtonGraphic.rectTransform);
		// The submit proxy starts at zero alpha, so its fade in EnterCodeAction runs from 0 to 1.
		submitRect.alpha = 0;
		m_tweenRects.Add(submitButtonGraphic, submitRect);
		m_tweenRects.Add(enterCodeButtonGraphic, UGUItoLeanTween.RectTransformToLTRect(enterCodeButtonGraphic.rectTransform));
	}

	public void EnterCodeAction()
    {
        // Measures the target height by briefly setting the background's anchors to a band 0.3 of
        // the parent tall, reading the resulting height, then restoring anchorMax. Example: with a
        // 1000 px parent and a 200 px background, modHeight is 300 - 200 = 100, which UpdateAnims
        // applies as a 100 px downward offsetMin.
        RectTransform rt = backgroundGraphic.rectTransform;
        Vector2 anchorMax = rt.anchorMax;
        Vector2 anchorMin = rt.anchorMin;
        float baseHeight = rt.rect.height;
        anchorMin.y += .3f;
        
        rt.anchorMax = anchorMin;
        rt.sizeDelta = Vector2.zero;
        float modHeight = rt.rect.height - baseHeight;
        
        rt.anchorMax = anchorMax;
        rt.sizeDelta = Vector2.zero;

        //Scale Background
        LeanTween.scale(m_tweenRects[backgroundGraphic], new Vector2(m_tweenRects[backgroundGraphic].width, modHeight), aniSpeed).setEase(LeanTweenType.easeOutCubic);
		
		//Fade InputField and Submit
        LeanTween.alpha(m_tweenRects[submitButtonGraphic], 1, aniSpeed).setEase(LeanTweenType.easeOutCubic);
        LeanTween.alpha(m_tweenRects[inputFieldGraphic], 1, aniSpeed).setEase(LeanTweenType.easeOutCubic);

        // Submit stays disabled until some text is present; OnInputStringChanged keeps this in
        // step while the player types.
        submitButton.interactable = codeInput.text.Length > 0;

        
        // Without this coroutine the proxy tweens would never reach the actual graphics.
        StartCoroutine(UpdateAnims());
    }

	public void EnableInteractable()
	{
		codeInput.Select();
		codeInput.ActivateInputField();
	}

	public override void Hide()
    {
	    RemoveSelf();
    }

	public void CancelAction()
	{
		UIScreenManager.Instance.BackToRoot();
		RemoveSelf();
	}

	public void SubmitCodeAction()
	{
		RedeemCode(codeInput.text);
	}

	public void OnInputStringChanged(string p_input)
	{
	    // Reads the field itself rather than p_input, so the check always reflects the field's
	    // current text.
	    submitButton.interactable = codeInput.text.Length > 0;
	}

	private void RedeemCode(string inputString)
	{
		if (!string.IsNullOrEmpty(inputString))
		{
			//Disable Keyboard Loop
			InputController.DisableKeyboard();

			//Preemptive Hardcodes - Special Cases
			if (AMPCodes.SpecialCodeCheck(inputString))
			{
				// Codes handled locally close the popup with no server call and no collapse
				// animation.
				RemoveSelf();
				return;
			}

			titleTextLoc.SetTerm("UI_POPUP/AMP_NET_STATUS");
			// The request goes out before the collapse starts. Its outcome arrives later through
			// RedemptionCallback or RedeemFailCallback.
			AMPCodes.RedeemCode(inputString, RedemptionCallback, RedeemFailCallback);

			//Collapse Box
			float baseHeight = backgroundGraphic.rectTransform.rect.height;
			// The collapse keeps 60 percent of the box by raising its bottom edge by the other 40
			// percent. Example: a height of 500 and offsetMin.y of -100 give remainingHeight 200
			// and endYBoxOffset 100; UpdateAnims then sets offsetMin.y to 100, leaving a box 300
			// tall.
			float rowHeights = baseHeight * .6f;
			float remainingHeight = baseHeight - rowHeights;
			float endYBoxOffset = backgroundGraphic.rectTransform.offsetMin.y + remainingHeight;
			LeanTween.scale(m_tweenRects[backgroundGraphic], new Vector2(0, -endYBoxOffset), aniSpeed);
			StartCoroutine(UpdateAnims());

			//Toggle content
			inputFieldGraphic.gameObject.SetActive(false);
			submitButtonGraphic.gameObject.SetActive(false);
			cancelButtonGraphic.gameObject.SetActive(false);
			InputController.DisableKeyboard();
			dotsText.gameObject.SetActive(true);
			StartCoroutine(AnimateDots());
		}
		else
		{
            AudioManager.Play(ResourceManager.AudioLabel.InsufficientFunds);
		}
	}

	IEnumerator AnimateDots()
	{
		WaitForSeconds waitHalfSecond = new WaitForSeconds(.5f);

		while (!m_serverCallOver)
		{
			// Cycles from one to four dots; on the tick after four, it resets to a single dot.
			if (dotsText.text.Length > 3)
			{
				dotsText.text = ".";
			}
			else
			{
				dotsText.text += ".";
			}

			yield return waitHalfSecond;
		}
	}

	public void RedemptionCallback(bool success)
	{
		// Started on GameLogic's instance, so the result sequence keeps running even if this popup
		// is removed in the meantime.
		GameLogic.Instance.StartCoroutine(ShowResult(success));
	}

	void RedeemFailCallback()
	{
		UIScreenManager.Instance.BackToRoot();
	}

	IEnumerator ShowResult(bool success)
	{
		m_serverCallOver = true;
		
		if(success)
		{
			dotsText.text = ScriptLocalization.Get("UI_POPUP/NET_STATUS_SUCCESS");
			yield return new WaitForSeconds(2.25f);
			UIScreenManager.Instance.BackToRoot();
		}
		else
		{
			// On failure the popup stays open showing this marker; nothing here navigates away.
			dotsText.text = "X_X";
			yield return new WaitForSeconds(1.2f);
		}
        
    }

    IEnumerator UpdateAnims()
    {
        float startTime = Time.time;
        WaitForEndOfFrame waitFrame = new WaitForEndOfFrame();

        // Runs for a fixed 0.6 seconds no matter how far the tweens have progressed.
        while (Time.time - startTime < .6f)
        {
            foreach (Graphic g in m_tweenRects.Keys)
            {
                RectTransform rt = g.rectTransform;
                LTRect r = m_tweenRects[g];
                
                if(g == backgroundGraphic)
                {
                    // The background proxy's height becomes a downward bottom offset, with the top
                    // edge pinned.
                    rt.offsetMin = new Vector2(0, -r.height);
                    rt.offsetMax = Vector2.zero;
                }
                else
                {
                    Color newAlphaColor = g.color;
                    newAlphaColor.a = r.alpha;
                    g.color = newAlphaColor;
                }
            }

            yield return waitFrame;
        }
    }
}
