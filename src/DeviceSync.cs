/*
 * Manages the custom id that ties this device to a PlayFab account, keeping it in
 * GameData.CustomID. CreateAndLinkCustomID reads the account info and either reuses the custom id
 * already on the account and re-authenticates, or links a new GUID. DeLinkToNewCustomID moves the
 * device to a brand-new account by logging in with a fresh GUID and CreateAccount set, then saves
 * the current player data there. GameData.accountSyncedFB and GameData.CustomID are set before the
 * login answers and are restored if it fails.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using Random = UnityEngine.Random;

public static class DeviceSync
{
    /// <summary>
    ///     If the account already has a custom id, stores it in GameData.CustomID and re-authenticates with it
    ///     Otherwise generates a new custom id and links it to the account
    /// </summary>
    public static void CreateAndLinkCustomID()
    {
        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest(), delegate(GetAccountInfoResult result) {
                string customIdGuid;
                // A missing CustomIdInfo and an empty id both count as no id, so either one leads
                // to the linking branch.
                if (result.AccountInfo.CustomIdInfo != null && !String.IsNullOrEmpty(result.AccountInfo.CustomIdInfo.CustomId))
                {
                    GameData.CustomID = result.AccountInfo.CustomIdInfo.CustomId;
                    PFAuthController.PlayFabAuth(true);
                }
                else
                {
                    customIdGuid = Guid.NewGuid().ToString();

                    PlayFabClientAPI.LinkCustomID(
                        new LinkCustomIDRequest()
                        {
                            CustomId = customIdGuid
                        }, 
                        delegate(LinkCustomIDResult linkCustomIdResult) { 
                            // GameData.CustomID changes only after the server confirms the link;
                            // on any error it keeps its previous value.
                            GameData.CustomID = customIdGuid;
                            
                        }, delegate(PlayFabError err)
                        {
                            if (err.Error == PlayFabErrorCode.LinkedIdentifierAlreadyClaimed)
                            {
                                // This restarts the whole flow from GetAccountInfo with no retry
                                // counter, so each pass either finds an id on the account or
                                // generates another GUID.
                                DeviceSync.CreateAndLinkCustomID(); // normally this doesn't happen! It's possible if the two instances run super close together, and is a relatively rare occurance
                                return;
                            }
                            Analytics.LogPFError("CustomIDLinking", err);
                        }
                    );
                }
            }, 
            delegate(PlayFabError accInfoErr) { Analytics.LogPFError("GetAccountInfo", accInfoErr); }
        );
    }

    public static void DeLinkToNewCustomID(bool retry = false)
    {
        GameData.accountLinkedEmail = false;
        // An unsynced account on a first call only gets the inactive-sync popup and nothing
        // changes; retries skip this check because the first call has already cleared
        // accountSyncedFB.
        if (!GameData.accountSyncedFB && !retry)
        {
            UISimplePopup.CreatePopup("UI_POPUP/SYNC_ERROR_INACTIVE_TITLE", "UI_POPUP/SYNC_ERROR_INACTIVE_BODY");
            return;
        }

        // Both login callbacks stop this indicator.
        InputController.StartActivityIndicatorWithTimeout(10);
        // The flag and id change before the login answers; a failed login puts them back.
        bool wasSynced = GameData.accountSyncedFB;
        string oldCustomID = GameData.CustomID;
        GameData.accountSyncedFB = false;
        // The login request below reads the new GUID from GameData.CustomID, so it has to be
        // assigned first.
        GameData.CustomID = Guid.NewGuid().ToString();
        
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest()
                {
                    TitleId = PlayFabSettings.TitleId,
                    CustomId = GameData.CustomID,
                    CreateAccount = true,
                },
                delegate (LoginResult lr) 
                {
                    InputController.StopActivityIndicator();
                    // A GUID that hit an existing account gets one retry with another fresh GUID;
                    // if the retry also returns an existing account, the failure popup is shown.
                    if (!lr.NewlyCreated && !retry) 
                    {
                        DeLinkToNewCustomID(true);
                        return;
                    }
                    if (lr.NewlyCreated) { 
                        // Saving at once puts the current player data under the newly created
                        // account.
                        PFCloudSave.AttemptSaveWithoutDelay(); // save playerData to the new PlayfabID
                        UISimplePopup.CreatePopup("UI_POPUP/DELINK_SUCCESS_TITLE", "UI_POPUP/DELINK_SUCCESS_BODY", false);
                    }
                    else
                    {
                        UISimplePopup.CreatePopup("UI_POPUP/DELINK_FAILURE_TITLE", "UI_POPUP/DELINK_FAILURE_BODY");
                    }
                },
                delegate (PlayFabError e)
                {
                    InputController.StopActivityIndicator();
                    GameData.accountSyncedFB = wasSynced;
                    GameData.CustomID = oldCustomID;
                    UISimplePopup.CreatePopup("UI_POPUP/DELINK_FAILURE_TITLE", "UI_POPUP/DELINK_FAILURE_BODY");
                    Analytics.LogPFError("DeLinking-LoginWCustom", e);
                }
        );
    }
}
