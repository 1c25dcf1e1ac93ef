using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Checks this build against the oldest app version the game's server still accepts (title data
/// AppVersionTitleDataKey, an AppVersionRequirement). A build that is too old is marked
/// GameData.updateRequired.
/// </summary>
public static class PFVersionCheck
{
    public const string AppVersionTitleDataKey = "AppVersionRequirement";

    /// <summary>showPopup also tells the player when an update is required.</summary>
    public static void ExecuteCheck(bool showPopup)
    {
        PFTitleData.GetTitleData(new List<string> { AppVersionTitleDataKey }, delegate(PlayFab.ClientModels.GetTitleDataResult result)
        {
            string json;
            if (result == null || result.Data == null || !result.Data.TryGetValue(AppVersionTitleDataKey, out json))
                return;
            AppVersionRequirement requirement = JsonConvert.DeserializeObject<AppVersionRequirement>(json);
            GameData.updateRequired = requirement != null && !requirement.IsAppVersionRequirementsMet();
            if (GameData.updateRequired && showPopup)
                UISimplePopup.CreatePopup("UI_POPUP/UPDATE_REQUIRED_TITLE", "UI_POPUP/UPDATE_REQUIRED_BODY");
        });
    }
}
