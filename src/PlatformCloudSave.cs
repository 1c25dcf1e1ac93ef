using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The cloud copy of the save on the platform's server (the account's user data): before a game
/// reset the copy is backed up under BackupKey and then cleared, so the reset is not undone by the
/// next cloud load and the old progress can still be recovered.
/// </summary>
public static class PlatformCloudSave
{
    public const string BackupKey = "PlayerDataBackup";

    /// <summary>Copies the account's cloud save to BackupKey (nothing when there is none or no one is signed in).</summary>
    public static void BackupToCloud()
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;
        PlayFabClientAPI.GetUserData(new GetUserDataRequest
        {
            Keys = new List<string> { PFCloudSave.SaveDataKey }
        }, delegate(GetUserDataResult result)
        {
            UserDataRecord record;
            if (result.Data == null || !result.Data.TryGetValue(PFCloudSave.SaveDataKey, out record) || string.IsNullOrEmpty(record.Value))
                return;
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string> { { BackupKey, record.Value } }
            }, null, delegate(PlayFabError error)
            {
                Analytics.LogPFError("CloudBackup", error);
            });
        }, delegate(PlayFabError error)
        {
            Analytics.LogPFError("CloudBackup", error);
        });
    }

    /// <summary>Removes the account's cloud save.</summary>
    public static void ResetCloud()
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest
        {
            KeysToRemove = new List<string> { PFCloudSave.SaveDataKey }
        }, null, delegate(PlayFabError error)
        {
            Analytics.LogPFError("CloudReset", error);
        });
    }
}
