/*
 * Logs the client into PlayFab with a stored custom ID if one exists, otherwise with a Steam
 * ticket. A 25-second timer guards the attempt and reports failure if no answer arrives. Both
 * result paths stop that timer before calling back. On success the code records the PlayFab ID and
 * raises OnLoginEvent. It then links Steam for non-Steam logins, fetches news, and finally runs
 * the caller's success callback.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public static class PFAuthController
{
	public static Action OnLoginEvent;

	public static void PlayFabAuth(bool forcedLogin = false, Action successCallback = null, Action failCallback = null)
	{
		string deviceId = PlatformController.DeviceID();
		// An existing session short-circuits unless forcedLogin is set, and the timer is then
		// never started.
		if (PlayFabClientAPI.IsClientLoggedIn() && !forcedLogin)
		{
			if (successCallback != null)
			{
				successCallback();
			}
			return;
		}
		// If neither branch below runs, this timer is still started and reports failure after 25
		// seconds.
		TimerController.AddStartTimer("playfabauth_protection", 25f, 25f, true, delegate
		{
			OnLoginFailCallback(failCallback);
		});
		if (!string.IsNullOrEmpty(GameData.CustomID))
		{
			PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest
			{
				TitleId = PlayFabSettings.TitleId,
				CustomId = GameData.CustomID
			}, delegate(LoginResult lr)
			{
				OnLoginCallback(lr, successCallback, LoginPlatform.Custom);
			}, delegate(PlayFabError e)
			{
				OnLoginFailCallback(failCallback);
				Analytics.LogPFError("Auth-CustomID", e, null);
			}, null, null);
		}
		else if (!string.IsNullOrEmpty(deviceId) && !Fentetix.Common.IsAllZeros(deviceId))
		{
			string steamTicket = SteamWrapper.Instance.authTicket;
			PlayFabClientAPI.LoginWithSteam(new LoginWithSteamRequest
			{
				TitleId = PlayFabSettings.TitleId,
				CreateAccount = true,
				SteamTicket = steamTicket
			}, delegate(LoginResult lr)
			{
				OnLoginCallback(lr, successCallback, LoginPlatform.Steam);
			}, delegate(PlayFabError e)
			{
				OnLoginFailCallback(failCallback);
				Analytics.LogPFError("Auth-DeviceID", e, null);
			}, null, null);
		}
	}

	public static void AuthRetryWithCallback(Action callback)
	{
		PlayFabAuth(true, callback);
	}

	private static void OnLoginFailCallback(Action failCallback)
	{
		TimerController.Stop("playfabauth_protection");
		if (failCallback != null)
		{
			failCallback();
		}
	}

	private static void OnLoginCallback(LoginResult result, Action successCallback, LoginPlatform platform)
	{
		TimerController.Stop("playfabauth_protection");
		GameData.playfabID = result.PlayFabId;
		Analytics.PlayFabIDSet(GameData.playfabID);
		if (OnLoginEvent != null)
		{
			OnLoginEvent();
		}
		// Custom-ID logins get the Steam ticket force-linked. Invalid-ticket and already-linked
		// errors are expected and are not logged.
		if (platform != LoginPlatform.Steam)
		{
			PlayFabClientAPI.LinkSteamAccount(new LinkSteamAccountRequest
			{
				SteamTicket = SteamWrapper.Instance.authTicket,
				ForceLink = true
			}, delegate
			{
			}, delegate(PlayFabError e)
			{
				if (e.Error != PlayFabErrorCode.InvalidSteamTicket && e.Error != PlayFabErrorCode.AccountAlreadyLinked)
				{
					Analytics.LogPFError("LinkSteamAccount", e, null);
				}
			}, null, null);
		}
		PFNewsController.FetchNewsFromServer();
		if (successCallback != null)
		{
			successCallback();
		}
	}

	/// <summary>
	/// Returns null when the key is absent, since TryGetValue leaves result at its default.
	/// </summary>
	private static string ExtractCloudScriptValue(string key, string webResponse)
	{
		string result;
		JsonConvert.DeserializeObject<Dictionary<string, string>>(webResponse).TryGetValue(key, out result);
		return result;
	}

	public enum LoginPlatform
	{
		Editor,
		Custom,
		iOS,
		Android,
		Kong,
		Facebook,
		WSA,
		Steam,
		Discord
	}
}
