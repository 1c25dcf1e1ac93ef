/*
 * Manages a quest tab with three rows: chest, boss and seasonal boss. After a save loads, it
 * copies the tracked flags from GameData.tempQuestTrackingList into the rows. UpdateTrackingQuests
 * writes them back in the same index order and refreshes the "tracked/3" label. The seasonal row
 * is set up from the stored seasonal boss name while a season is recorded as active; otherwise it
 * is untracked and hidden. Instance holds the most recently awakened tab.
 */
using System;
using UnityEngine;

public class UIQuestTab : UISubcanvas
{
	protected override void Awake()
	{
		base.Awake();
		UIQuestTab.Instance = this;
		// Removing before adding keeps a single subscription if Awake runs more than once.
		SaveSystem.LoadCompletedEvent -= this.LoadCompleted;
		SaveSystem.LoadCompletedEvent += this.LoadCompleted;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		SaveSystem.LoadCompletedEvent -= this.LoadCompleted;
	}

	protected override void Activate()
	{
		base.Activate();
		this.chestQuest.ActivateView();
		this.bossQuest.ActivateView();
		this.seasonalBossQuest.ActivateView();
		this.UpdateViews();
	}

	protected override void FirstActivate()
	{
		base.FirstActivate();
		this.UpdateSeasonalBossQuest();
	}

	protected override void Deactivate()
	{
		base.Deactivate();
		this.chestQuest.DeactivateView();
		this.bossQuest.DeactivateView();
		this.seasonalBossQuest.DeactivateView();
	}

	private void UpdateViews()
	{
		this.chestQuest.UpdateView();
		this.bossQuest.UpdateView();
		this.seasonalBossQuest.UpdateView();
		this.UpdateTrackingQuests();
	}

	public void UpdateTrackingQuests()
	{
		this.trackingLocParams.SetParameterValue(Localizer.NUM_KEY, this.TrackedQuestCount().ToString() + "/" + QUEST_TRACK_MAX.ToString(), true);
		// Index 0 is chest, 1 is boss and 2 is seasonal boss, matching the order LoadCompleted
		// reads back.
		if (GameData.tempQuestTrackingList.Length >= 3)
		{
			GameData.tempQuestTrackingList[0] = this.chestQuest.currentlyTracked;
			GameData.tempQuestTrackingList[1] = this.bossQuest.currentlyTracked;
			GameData.tempQuestTrackingList[2] = this.seasonalBossQuest.currentlyTracked;
		}
	}

	public bool CanUntrackQuest(UIQuestRow quest)
	{
		// Allows untracking only while at least two rows are counted, so at least one row stays
		// tracked.
		return quest.currentlyTracked && this.TrackedQuestCount() > 1;
	}

	private int TrackedQuestCount()
	{
		int trackedCount = 0;
		// The chest row counts only while its object is active; the other two rows count whether
		// shown or not.
		if (this.chestQuest.currentlyTracked && this.chestQuest.gameObject.activeSelf)
		{
			trackedCount++;
		}
		if (this.bossQuest.currentlyTracked)
		{
			trackedCount++;
		}
		if (this.seasonalBossQuest.currentlyTracked)
		{
			trackedCount++;
		}
		return trackedCount;
	}

	private void LoadCompleted()
	{
		// Unsubscribes on the first call, so only the first load completion after Awake restores
		// the tracking flags.
		SaveSystem.LoadCompletedEvent -= this.LoadCompleted;
		try
		{
			if (GameData.tempQuestTrackingList != null && GameData.tempQuestTrackingList.Length >= 3)
			{
				this.chestQuest.currentlyTracked = GameData.tempQuestTrackingList[0];
				this.bossQuest.currentlyTracked = GameData.tempQuestTrackingList[1];
				this.seasonalBossQuest.currentlyTracked = GameData.tempQuestTrackingList[2];
			}
			this.UpdateSeasonalBossQuest();
			this.UpdateViews();
		}
		catch (Exception)
		{
		}
	}

	public void UpdateSeasonalBossQuest()
	{
		if (this.seasonalBossQuest == null || this.seasonalBossQuest.gameObject == null)
		{
			return;
		}
		// Requires the active flag, a non-empty boss name and a positive season end time.
		if (GameData.lastSeasonalBossActive && !string.IsNullOrEmpty(GameData.lastSeasonalBossName) && GameData.lastBossSeasonEndTime > 0L)
		{
			try
			{
				// The parse ignores case; an unknown name throws, and the catch returns with the
				// row left as it was.
				BossType questBoss = (BossType)Enum.Parse(typeof(BossType), GameData.lastSeasonalBossName, true);
				this.seasonalBossQuest.SetupQuest(questBoss);
				this.seasonalBossQuest.ActivateView();
				return;
			}
			catch
			{
				return;
			}
		}
		// Without an active season, the row is untracked as well as hidden.
		this.seasonalBossQuest.currentlyTracked = false;
		this.seasonalBossQuest.gameObject.SetActive(false);
	}

	public const int QUEST_TRACK_MAX = 3;

	public RectTransform QuestLayoutParent;

	public UIQuestRowChestDiscover chestQuest;

	public UIQuestRowBoss bossQuest;

	public UIQuestRowSeasonalBoss seasonalBossQuest;

	public I2.Loc.LocalizationParamsManager trackingLocParams;

	public static UIQuestTab Instance;
}
