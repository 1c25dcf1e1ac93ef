/*
 * Holds the boss seasons read from a MiniJSON document and reports whether any of them covers the
 * current time. DeserializeFromJSON expects a top-level object with a "BossSeason" list and passes
 * each element to BossSeasonDataVO to fill itself. SerializeData writes the whole object back out
 * with Newtonsoft. IsValid uses estimated server time once PFServerTime has it, and device UTC
 * before that.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;
using Newtonsoft.Json;
using PlayFab.CloudScriptModels;

[Serializable]
public class BossDataStructVO 
{	
    public List<BossSeasonDataVO> BossSeason = new List<BossSeasonDataVO>();

    public void DeserializeFromJSON(string json)
    {
        var results = Json.Deserialize(json) as Dictionary<string, System.Object > ;
        // When the key is absent, BossSeason keeps whatever it held before.
        if(results.ContainsKey("BossSeason"))
        {
            var seasonList = results["BossSeason"] as List<System.Object>;
            // The list is replaced, so a second call drops the earlier seasons instead of
            // appending to them.
            BossSeason = new List<BossSeasonDataVO>();
            for(int boss = 0; boss < seasonList.Count; boss++)
            {
                var bossObject = new BossSeasonDataVO();
                bossObject.DeserializeFromJSON(seasonList[boss]);
                (this.BossSeason).Add(bossObject);
            }
        }
    }

    public String SerializeData()
    {
        return JsonConvert.SerializeObject(this);
    }

    public bool IsValid()
    {
        System.DateTime currTime = System.DateTime.UtcNow;
        if (PFServerTime.TimeInitalized) currTime = PFServerTime.CurrentEstimatedServerDateTime;
        long currUnixTime = Fentetix.Common.ToUnixTime(currTime);

        foreach(BossSeasonDataVO boss in BossSeason)
        {
            // The window includes its start second and excludes its end: with start 100 and end
            // 200, time 100 is active and time 200 is not.
            if (currUnixTime >= boss.startDate && currUnixTime < boss.endDate)
                return true;
        }

        return false;
    }
}
