/*
 * Runs a prestige screen. On activation it asks PrestigeController whether prestige is allowed and
 * fills in the localized requirement and biome text. When prestige is allowed, it also subscribes
 * a repeating timer that refreshes the pick-cost progress bar and cycles the corner frame sprites;
 * Deactivate unsubscribes it. A click passes an availability check, a cost check and a two-button
 * confirmation popup, then a delayed coroutine. That coroutine switches to the Endstone pickaxe,
 * blocks clicks under the "prestige" source and plays the pickaxe spin and an effect prefab. Only
 * after that does ExecutePrestige run and the click block lift.
 */
using System;
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPrestigeTab : UISubcanvas
{
	protected override void Awake()
	{
		base.Awake();
		// The true argument includes inactive children, so helpers under hidden sections are
		// gathered too and re-triggered on every activation.
		this.prestigeReqHelpers = base.GetComponentsInChildren<UIPrestigeRequirementColorHelper>(true);
	}

	protected override void Activate()
	{
		base.Activate();
		string unavailableReason;
		bool canPrestige = PrestigeController.CanPrestige(out unavailableReason);
		this.LowerUnavail.SetActive(!canPrestige);
		this.LowerAvail.SetActive(canPrestige);
		// The reason returned by CanPrestige is a localization term; OnPrestigeClick shows the
		// same term in its flyby popup.
		this.ReqTextLoc.SetTerm(unavailableReason);
		BiomeData prestigeRequirement = BiomeController.GetPrestigeRequirement();
		this.PrestigeRequirementBiomeLocParam.SetParameterValue("NAME", Localizer.GetLocalString(prestigeRequirement.biomeType), true);
		// PICK falls back to the Endstone name when the biome is not a prestige biome or its
		// required pickaxe is Cardboard.
		if (prestigeRequirement.IsPrestigeBiome && prestigeRequirement.PrestigePickaxeRequired != Pickaxe.Cardboard)
		{
			this.PrestigeRequirementBiomeLocParam.SetParameterValue("PICK", Localizer.GetLocalString(prestigeRequirement.PrestigePickaxeRequired), true);
		}
		else
		{
			this.PrestigeRequirementBiomeLocParam.SetParameterValue("PICK", Localizer.GetLocalString(Pickaxe.Endstone), true);
		}
		if (prestigeRequirement.IsPrestigeBiome && !string.IsNullOrEmpty(prestigeRequirement.PrestigeInfoLocKey))
		{
			this.PrestigeInfoLoc.SetTerm(prestigeRequirement.PrestigeInfoLocKey);
			// Wraps the biome name in a rich-text color tag built from the biome color without
			// alpha, e.g. pure red gives "<color=#FF0000>" before the name.
			string parameterValue = "<color=#" + ColorUtility.ToHtmlStringRGB(prestigeRequirement.biomeColor) + ">" + Localizer.GetLocalString(prestigeRequirement.biomeType) + "</color>";
			this.PrestigeInfoLocParam.SetParameterValue("NAME", parameterValue, true);
		}
		// False turns every DisableRootsForConq object on and every EnableRootsForConq object off.
		this.ToggleConqAreas(false);
		int contraptionLevel = 0;
		if (MythicalBlockController.MythicalItemDefinitions != null && MythicalBlockController.MythicalItemDefinitions.ContainsKey(MythicalPPSItemType.LegendaryContraptionOfTheEnd))
		{
			contraptionLevel = MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.LegendaryContraptionOfTheEnd].playerData.Level;
		}
		// At contraption level 2 the text reads "3+2" with "+2" in cyan; at level 0 the scene's
		// text is left untouched.
		if (contraptionLevel > 0)
		{
			this.EnderPearlCountText.text = "3<color=#00FFFF>+" + contraptionLevel.ToString() + "</color>";
		}
		if (canPrestige)
		{
			this.PicksProgressRoot.SetActive(true);
			this.PicksCostCompleteRoot.SetActive(false);
			this.PickCostText.text = PrestigeController.CurrentPrestigeCostText;
			// Clearing enoughPicks makes UpdatePrestigeCostProgress recompute instead of returning
			// early because of a previous activation.
			this.enoughPicks = false;
			this.UpdatePrestigeCostProgress();
		}
		// If prestige became unavailable while animating, the corners fall back to the empty
		// sprite; the timer itself is only stopped in Deactivate.
		if (this.m_Animating && !canPrestige)
		{
			this.m_Animating = false;
			foreach (Image image in this.EndFrameCorners)
			{
				image.sprite = this.EndFrameEmpty;
			}
		}
		else if (canPrestige)
		{
			this.m_Animating = true;
			// Deactivate unsubscribes this callback using the same timer name.
			TimerController.AddStartTimer(aniTimerName, 0f, 0.15f, true, this.PrestigeMenuAnimations);
		}
		this.UpdateTitle();
		if (this.prestigeReqHelpers != null && this.prestigeReqHelpers.Length > 0)
		{
			foreach (UIPrestigeRequirementColorHelper reqHelper in this.prestigeReqHelpers)
			{
				// Called directly so each helper refreshes on every tab activation, not only when
				// Unity enables it.
				reqHelper.OnEnable();
			}
		}
	}

	public void UpdateTitle()
	{
		// The shown number is Level + 1, e.g. level 2 shows 3; at level 0 the parameter keeps its
		// previous value.
		if (PrestigeController.Level >= 1)
		{
			this.PrestigeCountLocParam.SetParameterValue(Localizer.NUM_KEY, (PrestigeController.Level + 1).ToString(), true);
		}
	}

	protected override void Deactivate()
	{
		base.Deactivate();
		TimerController.StopAndUnsubscribe(aniTimerName, this.PrestigeMenuAnimations);
	}

	private void PrestigeMenuAnimations()
	{
		// Progress refreshes on every tick, even when the frame animation is off.
		this.UpdatePrestigeCostProgress();
		if (this.m_Animating)
		{
			this.m_aniFrame++;
			// The index wraps to 0 after the last sprite, so with 4 sprites the frames run 1, 2,
			// 3, 0, 1, …
			if (this.m_aniFrame >= this.EndFrameAnimtions.Length)
			{
				this.m_aniFrame = 0;
			}
			foreach (Image image in this.EndFrameCorners)
			{
				image.sprite = this.EndFrameAnimtions[this.m_aniFrame];
			}
		}
	}

	private void UpdatePrestigeCostProgress()
	{
		// Once the cost is reached, ticks do nothing until Activate clears enoughPicks.
		if (this.enoughPicks)
		{
			return;
		}
		if (GameData.currentPicks < PrestigeController.CurrentPrestigeCost)
		{
			double picksPercent = GameData.currentPicks / PrestigeController.CurrentPrestigeCost;
			// The bar is drawn at least 3% full, so it never looks empty.
			this.PickCostBar.SetBarFillPercent(Mathf.Max(0.03f, (float)picksPercent));
			// Caps values such as 0.996 at 0.99 so the label cannot round to 100% while still
			// short.
			if (picksPercent > 0.99 && picksPercent < 1.0)
			{
				picksPercent = 0.99;
			}
			// The label has a floor of 1%: 0.002 shows 1% and 0.456 shows 46%.
			double roundedValue = Math.Max(0.01, Math.Round(picksPercent, 2));
			// The text is rewritten only when the rounded value changes; the initial -1 forces the
			// first write.
			if (roundedValue != this.picksPercentDub)
			{
				this.picksPercentDub = roundedValue;
				this.PickCostPercent.text = string.Format("{0:#0%}", this.picksPercentDub);
			}
			if (!this.PickCostPercentRoot.activeSelf)
			{
				this.PickCostPercentRoot.SetActive(true);
			}
			// The overlay stays visible while the player is short and is hidden once the cost is
			// met.
			this.PrestigeButtonOverlay.alpha = 1f;
			return;
		}
		this.enoughPicks = true;
		this.PickCostPercentRoot.SetActive(false);
		this.PickCostBar.SetBarFillPercent(1f);
		this.PrestigeButtonOverlay.alpha = 0f;
	}

	public void OnPrestigeClick()
	{
		string unavailableReason;
		if (!PrestigeController.CanPrestige(out unavailableReason))
		{
			ResourceManager.PopupViewController.ShowPopup(new FlybyPopup(ScriptLocalization.Get("UI_MENUS/PRESTIGE_UNAVAILABLE", true, 0, true, false, null, null), ScriptLocalization.Get(unavailableReason, true, 0, true, false, null, null), 2.5f), false);
			UIScreenManager.Instance.BackToRoot();
			return;
		}
		if (GameData.currentPicks < PrestigeController.CurrentPrestigeCost)
		{
			// While short of the cost, four clicks play the error sound and the fifth shows the
			// requirement popup and resets the counter.
			if (this.errorCount >= 4)
			{
				this.errorCount = 0;
				ResourceManager.PopupViewController.ShowPopup(new FlybyPopup(ScriptLocalization.Get("UI_MENUS/PRESTIGE_UNAVAILABLE", true, 0, true, false, null, null), ScriptLocalization.Get("UI_MENUS/PRESTIGE_REQUIREMENTS_PICKCOST", true, 0, true, false, null, null), 2.5f), false);
			}
			else
			{
				this.errorCount++;
				AudioManager.Play(ResourceManager.AudioLabel.GenericError, 0f);
			}
			return;
		}
		this.ShowPrestigeConfirm();
	}

	public void ShowPrestigeConfirm()
	{
		// Blocks a second popup while one is pending; both the cancel path and the delayed
		// confirmation clear the flag.
		if (this.isInPrestigeConfirmation)
		{
			return;
		}
		// Passes the short-form cost, colored orange, as the NUM parameter of the popup body.
		string coloredCost = "<color=" + ResourceManager.skillOrangeHex + ">" + UIPickCount.CreateShortPicksString(PrestigeController.CurrentPrestigeCost) + "</color>";
		this.isInPrestigeConfirmation = true;
		UISimplePopup.CreatePopup_TwoButton("UI_POPUP/PRESTIGE_READY_TITLE", "UI_POPUP/PRESTIGE_READY_BODY", false, this.PrestigeConfirmed, this.PrestigeCancelled, "", "", false, false, Localizer.NUM_KEY, coloredCost, null);
	}

	private void PrestigeCancelled()
	{
		this.isInPrestigeConfirmation = false;
	}

	public void PrestigeConfirmed()
	{
		// With pickaxe power active, progression and power are reset first and the wait grows from
		// 0.5 s to 2 s.
		if (PickaxePowerController.CurrentPowerState == PickaxePowerController.PowerState.Active)
		{
			PickaxePowerController.ResetProgressionAndPower();
			base.StartCoroutine(this.delayPrestigeConfirmed(2f));
			return;
		}
		base.StartCoroutine(this.delayPrestigeConfirmed(0.5f));
	}

	private IEnumerator delayPrestigeConfirmed(float delay = 0.5f)
	{
		yield return new WaitForSeconds(delay);
		this.isInPrestigeConfirmation = false;
		// Rechecks the cost after the wait; if it is not met, only the error sound plays and
		// nothing else changes.
		if (GameData.currentPicks < PrestigeController.CurrentPrestigeCost)
		{
			AudioManager.Play(ResourceManager.AudioLabel.GenericError, 0f);
			yield break;
		}
		if (PickaxeController.ActivePickaxe != Pickaxe.Endstone)
		{
			PickaxeGO_Controller.setActivePickaxe(Pickaxe.Endstone, false, false, false);
		}
		if (FurnaceController.FurnaceActive)
		{
			FurnaceController.Instance.CancelOps();
		}
		// This click block is released only in PrestigeAnimationsComplete, after ExecutePrestige.
		UIScreenManager.Instance.RegisterClickBlockSource("prestige");
		this.mapButton.TriggerInvoke();
		UIScreenManager.Instance.BackToRoot();
		// The spin calls PickaxeAnimationComplete when it finishes, which continues the chain.
		PickaxeScript.Instance.PrestigeSpin(this.PickaxeAnimationComplete);
		yield break;
	}

	private void PickaxeAnimationComplete()
	{
		PrestigeEffectScript prestigeEffect = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Biomes/PrestigeEffect") as GameObject).GetComponent<PrestigeEffectScript>();
		if (prestigeEffect != null)
		{
			prestigeEffect.callback = this.PrestigeAnimationsComplete;
			return;
		}
		// If the prefab has no PrestigeEffectScript, a 2-second Invoke by method name stands in
		// for the effect callback, so that method name must stay as written.
		base.Invoke("PrestigeAnimationsComplete", 2f);
	}

	private void PrestigeAnimationsComplete()
	{
		PrestigeController.ExecutePrestige();
		UIScreenManager.Instance.UnregisterClickBlockSource("prestige");
	}

	private void ToggleConqAreas(bool setOn)
	{
		if (this.DisableRootsForConq != null)
		{
			foreach (GameObject root in this.DisableRootsForConq)
			{
				// Objects in this list get the inverse of setOn.
				root.SetActive(!setOn);
			}
		}
		if (this.EnableRootsForConq != null)
		{
			foreach (GameObject root in this.EnableRootsForConq)
			{
				root.SetActive(setOn);
			}
		}
	}

	public GameObject LowerUnavail;

	public GameObject LowerAvail;

	public GameObject PickCostPercentRoot;

	public GameObject PicksProgressRoot;

	public GameObject PicksCostCompleteRoot;

	public LocalizationParamsManager PrestigeCountLocParam;

	public LocalizationParamsManager ConqProgressTextParam;

	public LocalizationParamsManager PrestigeRequirementBiomeLocParam;

	public LocalizationParamsManager PrestigeInfoLocParam;

	public Localize ReqTextLoc;

	public Localize PrestigeInfoLoc;

	public UITriggerButton mapButton;

	public Image[] EndFrameCorners;

	public Sprite EndFrameEmpty;

	/// <summary>
	/// Frames cycled on each timer tick while m_Animating is set.
	/// </summary>
	public Sprite[] EndFrameAnimtions;

	public UIBarFill PickCostBar;

	public TextMeshProUGUI EnderPearlCountText;

	public TextMeshProUGUI PickCostText;

	public TextMeshProUGUI PickCostPercent;

	public TextMeshProUGUI PickCostTextConq;

	public TextMeshProUGUI ConqProgressText;

	public CanvasGroup PrestigeButtonOverlay;

	public GameObject[] EnableRootsForConq;

	public GameObject[] DisableRootsForConq;

	/// <summary>
	/// Filled once in Awake, including inactive children.
	/// </summary>
	private UIPrestigeRequirementColorHelper[] prestigeReqHelpers;

	private const string aniTimerName = "EndFrameAnimation";

	private bool m_Animating;

	private int m_aniFrame;

	/// <summary>
	/// Last percentage written to PickCostPercent; it starts at -1 so the first real value always
	/// differs.
	/// </summary>
	private double picksPercentDub = -1.0;

	/// <summary>
	/// Set once the cost is met; it short-circuits progress updates until the next Activate.
	/// </summary>
	private bool enoughPicks;

	/// <summary>
	/// Counts short-of-cost clicks since the last requirement popup.
	/// </summary>
	private int errorCount;

	private bool isInPrestigeConfirmation;
}
