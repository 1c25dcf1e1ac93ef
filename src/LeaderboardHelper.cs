/*
 * Fills leaderboard UI blocks from PlayFab: player rank and value for around-player holders, and
 * sorted team progress bars plus reset countdowns for full-leaderboard holders. UpdateStats runs
 * at Start and every 60 s. Within 30 s of the last fetch, and with both result types cached, it
 * redraws from the cache. Otherwise it queues every holder, and the updateStats coroutine sends
 * one request at a time, each callback caching its result, updating its holder and clearing
 * IsRequestInProgress so the next can go.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using TMPro;
using UnityEngine;

public class LeaderboardHelper : MonoBehaviour
{
    public List<UILeaderboardHolder> LeaderboardHolders = new List<UILeaderboardHolder>();
    private Queue<UILeaderboardHolder> CurrentQueue = new Queue<UILeaderboardHolder>();

    private bool IsRequestInProgress = false;

    public GetLeaderboardResult lastResultProgressBarData;
    public GetLeaderboardAroundPlayerResult lastResultPersonalData;

    /// <summary>
    /// Static, so the 30-second reuse window is shared by every LeaderboardHelper.
    /// </summary>
    static DateTime lastCheckedTime;

    void Start()
    {
        foreach (UILeaderboardHolder leaderboardHolder in LeaderboardHolders)
        {
            if (leaderboardHolder.TeamProgressBars != null)
            {
                foreach (TeamProgressBar teamProgressBar in leaderboardHolder.TeamProgressBars)
                {
                    // Stars stay hidden until leaderboard data marks the player's own team.
                    teamProgressBar.TeamStar.gameObject.SetActive(false);
                }
            }
        }

        InvokeRepeating("UpdateStats", 60, 60);
        UpdateStats();
    }

    public void UpdateStats()
    {
        if (((DateTime.UtcNow - lastCheckedTime).TotalSeconds <= 30) && (lastResultProgressBarData != null) && (lastResultPersonalData != null))
        {
            foreach (UILeaderboardHolder leaderboardHolder in LeaderboardHolders)
            {
                // On the cached path, any request type other than GetLeaderboard is drawn as a
                // personal rank.
                if (leaderboardHolder.LeaderboardRequestType == LeaderboardRequestType.GetLeaderboard)
                {
                    UpdateProgressBarLeaderboardEntriesWithResult(lastResultProgressBarData, leaderboardHolder);
                } else {
                    UpdatePersonalRankWithResult(lastResultPersonalData, leaderboardHolder);
                }
            }
        } else {
            lastCheckedTime = DateTime.UtcNow;
            // Holders are requested in list order, and a fresh queue replaces whatever was left of
            // the previous one.
            CurrentQueue = new Queue<UILeaderboardHolder>(LeaderboardHolders);
            StartCoroutine(updateStats());
        }
    }

    public void UpdatePersonalRankWithResult(GetLeaderboardAroundPlayerResult aroundPlayerResult, UILeaderboardHolder leaderboardHolder)
    {
        if ((aroundPlayerResult != null) && (aroundPlayerResult.Leaderboard != null) && (aroundPlayerResult.Leaderboard.Count > 0))
        {
            // Position 0 with value 0 counts as no real entry and leaves the texts as they were;
            // Position is zero-based, so position 4 is shown as rank 5.
            if (!((aroundPlayerResult.Leaderboard[0].Position == 0) && (aroundPlayerResult.Leaderboard[0].StatValue == 0)))
            {
                if (leaderboardHolder.RankText != null)
                {
                    leaderboardHolder.RankText.text = (aroundPlayerResult.Leaderboard[0].Position + 1).ToString();
                }
                if (leaderboardHolder.ValueText != null)
                {
                    leaderboardHolder.ValueText.text = aroundPlayerResult.Leaderboard[0].StatValue.ToString();
                }
            }
        }

        // The countdown is updated even when the result has no entries.
        if (leaderboardHolder.TimeRemainingComponent != null)
        {
            leaderboardHolder.TimeRemainingComponent.SetTimeRemaining(aroundPlayerResult.NextReset);
        }
    }

    public void UpdateProgressBarLeaderboardEntriesWithResult(GetLeaderboardResult leaderboardResult, UILeaderboardHolder leaderboardHolder)
    {
        if ((leaderboardResult != null) && (leaderboardResult.Leaderboard != null) && (leaderboardResult.Leaderboard.Count > 0))
        {
            if ((leaderboardHolder.TeamProgressBars != null) && (leaderboardHolder.TeamProgressBars.Count > 0))
            {
                float totalScore = 0;

                var teamScores = new Dictionary<TeamProgressBar, int>();

                foreach (var teamProgressBar in leaderboardHolder.TeamProgressBars)
                {
                    TeamDefinition teamDef = Fentetix.ScriptableSingleton<EventTeamConfigScriptableObject>.Instance.GetTeamForID(teamProgressBar.TeamID);
                    foreach (PlayerLeaderboardEntry playerLeaderboardEntry in leaderboardResult.Leaderboard)
                    {
                        // A team's score is the entry whose PlayFabId equals the team's player ID
                        // for the current environment; teams with no matching entry get no score
                        // and are not reordered.
                        if (playerLeaderboardEntry.PlayFabId == teamDef.GetPlayerIDForEnvironment())
                        {
                            totalScore += playerLeaderboardEntry.StatValue;
                            teamScores.Add(teamProgressBar, playerLeaderboardEntry.StatValue);
                            // The star shows only on the bar of the team the player last selected.
                            teamProgressBar.TeamStar.gameObject.SetActive(TeamManager.TeamSelectedSaveData.lastTeamSelected == teamProgressBar.TeamID);
                        }
                    }
                }

                // Bars are reordered highest score first and filled by their share of the total,
                // e.g. scores 300 and 100 give sibling indexes 0 and 1 with progress 0.75 and
                // 0.25.
                var teamsByScore = from entry in teamScores orderby entry.Value descending select entry;
                int count = 0;
                foreach (var teamScore in teamsByScore)
                {
                    teamScore.Key.transform.SetSiblingIndex(count++);
                    teamScore.Key.UpdateProgress(teamScore.Value / totalScore);
                }
            }

            // Unlike the personal path, the countdown here is set only when the result has
            // entries.
            if (leaderboardHolder.TimeRemainingComponent != null)
            {
                leaderboardHolder.TimeRemainingComponent.SetTimeRemaining(leaderboardResult.NextReset);
            }
        }
    }

    private System.Collections.IEnumerator updateStats()
    {
        while (CurrentQueue.Count > 0)
        {
            // Waits frame by frame until the open request has answered.
            while (IsRequestInProgress)
            {
                yield return null;
            }

            // Checked again after waiting because another updateStats coroutine, started by a
            // later UpdateStats, may have emptied the queue meanwhile.
            if (CurrentQueue.Count == 0)
            {
                yield break;
            }

            IsRequestInProgress = true;
            UILeaderboardHolder leaderboardHolder = CurrentQueue.Dequeue();


            if (leaderboardHolder.LeaderboardRequestType == LeaderboardRequestType.GetLeaderboardAroundPlayer)
            {
                PFLeaderboard.GetLeaderboardAroundPlayer(leaderboardHolder.LeaderboardID, 1, false, delegate (GetLeaderboardAroundPlayerResult aroundPlayerResult)
                {
                    lastResultPersonalData = aroundPlayerResult;
                    UpdatePersonalRankWithResult(aroundPlayerResult, leaderboardHolder);
                    // Clearing the flag lets the loop dequeue the next holder; until this callback
                    // runs, later holders wait.
                    IsRequestInProgress = false;
                });
            }
            else if (leaderboardHolder.LeaderboardRequestType == LeaderboardRequestType.GetLeaderboard)
            {
                PFLeaderboard.GetLeaderboard(leaderboardHolder.LeaderboardID, 0, 10, false, delegate (GetLeaderboardResult leaderboardResult)
                {
                    lastResultProgressBarData = leaderboardResult;
                    UpdateProgressBarLeaderboardEntriesWithResult(leaderboardResult, leaderboardHolder);
                    IsRequestInProgress = false;
                });
            }
        }
    }
}

[Serializable]
public class UILeaderboardHolder
{
    public string LeaderboardID;
    public LeaderboardRequestType LeaderboardRequestType;
    public TextMeshProUGUI RankText;
    public TextMeshProUGUI ValueText;
    public List<TeamProgressBar> TeamProgressBars = new List<TeamProgressBar>();
    public UITextCountdownHelper TimeRemainingComponent;
}
