using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The game's title-wide data on the server (events, results, news ...), by key. The callback
/// always runs: with the result, or with null when the server could not answer.
/// </summary>
public static class PFTitleData
{
    public static void GetTitleData(List<string> keys, Action<GetTitleDataResult> callback)
    {
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest { Keys = keys }, callback, delegate(PlayFabError error)
        {
            Analytics.LogPFError("GetTitleData", error);
            callback(null);
        });
    }
}
