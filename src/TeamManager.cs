/*
 * Tracks which event team the player has picked and grants a prize when a tracked team later wins.
 * Start builds two lookups from the event team config, one keyed by team id and one by the team's
 * production player id, then polls for awards every ten seconds. SetTeam stores the pick locally,
 * passes it to PFUserData.UpdateUserStat and records it against the current contributions
 * leaderboard version. CheckTeamWinngsToAward later matches those records against the win history
 * held in title data. The static save fields are shared state that this class reads and rewrites.
 */
using Fentetix;
using System.Collections.Generic;
using System;
using I2.Loc;
using Newtonsoft.Json;
using PlayFab.ClientModels;

using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PlayerPrefs = Fentetix.PlayerPrefs;

public class TeamManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; a later copy destroys its own GameObject, so the first instance stays.
	/// </summary>
	public static TeamManager Instance;

	[SerializeField] private string teamStatName = "teamSelectionStat";
	
	/// <summary>
	/// Last local pick and its UTC ticks; it must be assigned before GetSelectedTeam runs.
	/// </summary>
	public static TeamSaveData TeamSelectedSaveData;
	/// <summary>
	/// Pending team and leaderboard version pairs that wait for a win check; each entry is removed
	/// once its prize is granted.
	/// </summary>
	public static List<TeamTrackSaveData> teamTrackSaveDataList = new List<TeamTrackSaveData>();

	public static int CurrentTeamSelected;

	Dictionary<int, TeamDefinition> teamDefinitionDict = new Dictionary<int, TeamDefinition>();
	Dictionary<string, TeamDefinition> teamDefinitionPlayerIDDict = new Dictionary<string, TeamDefinition>();

	/// <summary>
	/// Blocks overlapping title data requests from the repeating poll and from AddTeamTracked; it
	/// is cleared inside the callback.
	/// </summary>
	private bool isCheckingTeamAwards;
	public GetLeaderboardResult lastResultForTeams;
	private DateTime lastCheckedTimeForLeaderboards;

	private void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
		}
	}

	private void Start()
	{
		foreach (EventTeamConfig eventTeamConfig in ScriptableSingleton<EventTeamConfigScriptableObject>.Instance
				.EventTeamConfigs)
		{
			foreach (TeamDefinition teamDefinition in eventTeamConfig.TeamDefinitions)
			{
				teamDefinitionDict[teamDefinition.id] = teamDefinition;
				teamDefinitionPlayerIDDict[teamDefinition.teamPlayerIDProduction] = teamDefinition;
			}
		}

		// The first check runs after 10 seconds, then every 10 seconds; the string must match the
		// method name exactly.
		InvokeRepeating("CheckTeamWinngsToAward", 10, 10);

	}

	public void GetSelectedTeam(Action<TeamDefinition> callback)
	{
		DateTime lastTeamSelectedUTC = new DateTime(TeamSelectedSaveData.lastTeamSelectedUTCTicks);
		TimeSpan timeDif = DateTime.UtcNow - lastTeamSelectedUTC;
		
		// A pick made within five minutes is trusted and sent to PlayFab again; after that the
		// server statistic decides. Example: a pick 3 minutes old returns the local team, while
		// one 6 minutes old calls GetStatistic, and an unknown value gives null.
		if (timeDif.TotalMinutes > 5)
		{
			PFUserData.GetStatistic(teamStatName, (int statValue) =>
			{
				if (teamDefinitionDict.ContainsKey(statValue))
				{
					callback(teamDefinitionDict[statValue]);
				}
				else
				{
					callback(null);
				}

				return;
			});
		}
		else
		{
			TeamDefinition teamDefinition = TeamManager.Instance.GetTeamDefinitionForID(TeamSelectedSaveData.lastTeamSelected);
			callback(teamDefinition);
			if (teamDefinition != null)
			{
				SetPlayFabTeam(teamDefinition.id);
			}
		}
	}

	public TeamDefinition GetTeamDefinitionForID(int id)
	{
		if (teamDefinitionDict.ContainsKey(id))
		{
			return teamDefinitionDict[id];
		}

		return null;
	}

	public TeamDefinition GetTeamDefinitionForPlayerID(string id)
	{
		if (teamDefinitionPlayerIDDict.ContainsKey(id))
		{
			return teamDefinitionPlayerIDDict[id];
		}

		return null;
	}

	public void GetLastPlaceTeam(Action<TeamDefinition> callback, bool retry = false)
	{
		// Refetch when the cache is over 30 seconds old or empty; the retry flag allows only one
		// refetch before the callback runs.
		if ((DateTime.UtcNow - lastCheckedTimeForLeaderboards).TotalSeconds > 30 || lastResultForTeams == null)
		{
			if (!retry)
			{
				CacheTeamLeaderboards(() =>
				{
					GetLastPlaceTeam(callback, true);
				});
				return;
			}
		}

		int lowScore = 0;
		string lastPlaceTeam = "";
		foreach (PlayerLeaderboardEntry playerLeaderboardEntry in lastResultForTeams.Leaderboard)
		{
			if (playerLeaderboardEntry.StatValue < lowScore || lowScore == 0)
			{
				lastPlaceTeam = playerLeaderboardEntry.PlayFabId;
			}
		}

		TeamDefinition teamDefinition = GetTeamDefinitionForPlayerID(lastPlaceTeam);

		if (callback != null)
			callback(teamDefinition);
	}

	private void CacheTeamLeaderboards(Action callback)
	{
		PFLeaderboard.GetLeaderboard(ScriptableSingleton<EventTeamConfigScriptableObject>.Instance.LeaderboardIDForTeams, 0, 5, false,
			delegate(GetLeaderboardResult leaderboardResult)
			{
				lastResultForTeams = leaderboardResult;
				lastCheckedTimeForLeaderboards = DateTime.UtcNow;
				if (callback != null)
					callback();
			});
	}

	public void SetTeam(int teamId)
	{
		// Ties the pick to the contributions leaderboard's current version; the local save and
		// PlayFab update below run without waiting for this reply.
		PFLeaderboard.GetLeaderboard("teamContributions", 0, 1, false, delegate(GetLeaderboardResult leaderboardResult)
		{
			int leaderboardVersion = leaderboardResult.Version;
			AddTeamTracked(new TeamTrackSaveData() {teamID = teamId, leaderboardVersion = leaderboardVersion});
		});
		TeamSelectedSaveData = new TeamSaveData()
			{ lastTeamSelected = teamId, lastTeamSelectedUTCTicks = DateTime.UtcNow.Ticks };

		SetPlayFabTeam(teamId);
	}

	public void SetPlayFabTeam(int teamId)
	{
		PFUserData.UpdateUserStat(teamId);
	}

	void AddTeamTracked(TeamTrackSaveData teamTrackSaveData)
	{
		// An entry with the same version and a nonzero new id is overwritten, not duplicated.
		// Example: with (team 1, v4) stored, adding (team 2, v4) rewrites it to team 2, while
		// adding (team 2, v5) appends.
		bool hasTeamatThisVersion = false;
		foreach (TeamTrackSaveData _teamTrackSaveData in teamTrackSaveDataList)
		{
			if (_teamTrackSaveData.leaderboardVersion == teamTrackSaveData.leaderboardVersion &&
			    _teamTrackSaveData.teamID == teamTrackSaveData.teamID)
			{
				hasTeamatThisVersion = true;
			}

			if (_teamTrackSaveData.leaderboardVersion == teamTrackSaveData.leaderboardVersion && !hasTeamatThisVersion &&
			    teamTrackSaveData.teamID != 0)
			{
				_teamTrackSaveData.teamID = teamTrackSaveData.teamID;
				hasTeamatThisVersion = true;
			}
		}

		if (!hasTeamatThisVersion)
		{
			teamTrackSaveDataList.Add(teamTrackSaveData);
		}

		CheckTeamWinngsToAward();
	}

	public void CheckTeamWinngsToAward()
	{
		string teamHistoryKey = "teamHistoryWinnings";

		// Skipped when nothing is tracked or a request is already in flight.
		if (teamTrackSaveDataList.Count > 0 && isCheckingTeamAwards == false)
		{
			isCheckingTeamAwards = true;
			PFTitleData.GetTitleData(new List<string>() {teamHistoryKey}, delegate(GetTitleDataResult getTitleDataResult)
			{
				if (getTitleDataResult != null && getTitleDataResult.Data != null && getTitleDataResult.Data.Count > 0 &&
				    getTitleDataResult.Data.ContainsKey(teamHistoryKey))
				{
					TeamResultRoot blackSwanEventTeamHistory =
						JsonConvert.DeserializeObject<TeamResultRoot>(getTitleDataResult.Data[teamHistoryKey]);
					List<TeamTrackSaveData> teamsToRemove = new List<TeamTrackSaveData>();
					// An entry is paid when both its version and its nonzero team id match a
					// published winner; losing entries stay tracked.
					foreach (TeamResultSummary teamResultSummary in blackSwanEventTeamHistory.resultSummary)
					{
						foreach (TeamTrackSaveData teamTrackSaveData in teamTrackSaveDataList)
						{
							if (teamTrackSaveData.leaderboardVersion == teamResultSummary.leaderboardVersion &&
							    teamResultSummary.winningTeamId == teamTrackSaveData.teamID && teamTrackSaveData.teamID != 0)
							{
								teamsToRemove.Add(teamTrackSaveData);
								// Ids 1, 2 and 3 each add their own unclaimed item; any other
								// winning id adds nothing but is still removed.
								switch (teamTrackSaveData.teamID)
								{
									case 1:
										InventoryController.AddUnclaimedItem("heartlargeprize_amour", 1);
										break;
									case 2:
										InventoryController.AddUnclaimedItem("heartlargeprize_disdain", 1);
										break;
									case 3:
										InventoryController.AddUnclaimedItem("heartlargeprize_zeal", 1);
										break;
								}
							}
						}
					}

					// Removal waits until the loops end, because changing a List while enumerating
					// it throws.
					foreach (TeamTrackSaveData teamTrackSaveData in teamsToRemove)
					{
						teamTrackSaveDataList.Remove(teamTrackSaveData);
					}
				}

				isCheckingTeamAwards = false;
				return;
			});
		}
	}
}

[Serializable]
public class TeamTrackSaveData
{
	public int teamID;
	public int teamScore;
	public long timeStampSelected;
	public int leaderboardVersion;
	
	/// <summary>
	/// Joins the four fields as decimal text with no separator, e.g. team 2, score 10, time 5,
	/// version 3 gives "21053".
	/// </summary>
	public string SerializeHash()
	{
		return teamID.ToString() + teamScore.ToString() + timeStampSelected.ToString() + leaderboardVersion.ToString();
	}
}

[Serializable]
public class TeamResultSummary
{
	public int leaderboardVersion;
	public int winningTeamId;
	public List<TeamTrackSaveData> listOfTeams;
	public long timeOfWinning;
}

[Serializable]
public class TeamResultRoot
{
	public List<TeamResultSummary> resultSummary;
}
