using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The cloud copy of the player's save: the save's text kept in the account's user data under
/// SaveDataKey on the game's server.
/// </summary>
public static class PFCloudSave
{
    public const string SaveDataKey = "PlayerData";

    /// <summary>
    /// Makes the text of the player's save for the cloud; the save system sets it. Null: there is
    /// no save to back up yet, and nothing is sent.
    /// </summary>
    public static Func<string> SaveDataSource;

    /// <summary>Sends the player's save to the signed-in account now, without waiting for the next save.</summary>
    public static void AttemptSaveWithoutDelay()
    {
        if (!PlayFabClientAPI.IsClientLoggedIn() || SaveDataSource == null)
            return;
        string saveData = SaveDataSource();
        if (string.IsNullOrEmpty(saveData))
            return;
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest
        {
            Data = new Dictionary<string, string> { { SaveDataKey, saveData } }
        }, null, delegate(PlayFabError error)
        {
            Analytics.LogPFError("CloudSave", error);
        });
    }

    // Return reward
    /// <summary>
    /// True once the start has decided not to load the save from the cloud (the device's save was
    /// loaded); screens that wait for a cloud load stop waiting then.
    /// </summary>
    public static bool PFLoadSkipped;
}
