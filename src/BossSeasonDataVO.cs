/*
 * One boss season, filled from a dictionary that MiniJSON produced: "startTime" and "endTime"
 * become the Unix start and end, and "BossList" becomes the rotation of boss ids. Keys that are
 * absent leave their fields unchanged, and eventMonthYear is never set here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;
using Newtonsoft.Json;

[Serializable]
public class BossSeasonDataVO 
{
    public int eventMonthYear;
    public long startDate;
    public long endDate;
	public string[] BossRotation;

    public void DeserializeFromJSON(object json)
    {
        var results = json as Dictionary<string, System.Object > ;
        if(results.ContainsKey("startTime"))
        {
            // Going through ToString accepts either a JSON number or a numeric string; anything
            // else makes Int64.Parse throw.
            startDate = Int64.Parse(results["startTime"].ToString());
        }
        if(results.ContainsKey("endTime"))
        {
            endDate = Int64.Parse(results["endTime"].ToString());
        }
        if(results.ContainsKey("BossList"))
        {
            var bossList = results["BossList"] as List<System.Object>;
			BossRotation = new string[bossList.Count];
			for(int boss = 0; boss < bossList.Count; boss++)
            {
				// The ids keep their order from BossList.
				string bossID = bossList[boss].ToString();
				BossRotation[boss] = bossID;
            }
        }
    }
}//end BossSeasonDataVO
