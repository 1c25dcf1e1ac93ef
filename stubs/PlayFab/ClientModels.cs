// Stand-in for the PlayFab SDK's client request/result models (namespace PlayFab.ClientModels):
// plain data classes with the fields the game's files and the stand-in PlayFabClientAPI use.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    // Sign-in and account links.
    public class LoginWithCustomIDRequest : PlayFabRequestCommon
    {
        public string TitleId;
        public string CustomId;
        public bool? CreateAccount;
    }

    public class LoginWithSteamRequest : PlayFabRequestCommon
    {
        public string TitleId;
        public string SteamTicket;
        public bool? CreateAccount;
    }

    public class LoginResult : PlayFabResultCommon
    {
        public string PlayFabId;
        public string SessionTicket;
        public bool NewlyCreated;
        public DateTime? LastLoginTime;
    }

    public class LinkCustomIDRequest : PlayFabRequestCommon
    {
        public string CustomId;
        public bool? ForceLink;
    }

    public class LinkCustomIDResult : PlayFabResultCommon { }

    public class LinkSteamAccountRequest : PlayFabRequestCommon
    {
        public string SteamTicket;
        public bool? ForceLink;
    }

    public class LinkSteamAccountResult : PlayFabResultCommon { }

    public class GetAccountInfoRequest : PlayFabRequestCommon { }

    public class GetAccountInfoResult : PlayFabResultCommon
    {
        public UserAccountInfo AccountInfo;
    }

    public class UserAccountInfo
    {
        public string PlayFabId;
        public DateTime Created;
        /// <summary>Null when no custom ID is linked.</summary>
        public UserCustomIdInfo CustomIdInfo;
        /// <summary>Null when no Steam account is linked.</summary>
        public UserSteamInfo SteamInfo;
    }

    public class UserCustomIdInfo
    {
        public string CustomId;
    }

    public class UserSteamInfo
    {
        public string SteamId;
    }

    // Cloud script and server time.
    public class ExecuteCloudScriptRequest : PlayFabRequestCommon
    {
        public string FunctionName;
        public object FunctionParameter;
    }

    public class ExecuteCloudScriptResult : PlayFabResultCommon
    {
        public string FunctionName;
        /// <summary>What the function returned; null when it returned nothing.</summary>
        public object FunctionResult;
        /// <summary>Set when the function itself failed; null otherwise.</summary>
        public ScriptExecutionError Error;
    }

    public class ScriptExecutionError
    {
        public string Error;
        public string Message;
        public string StackTrace;
    }

    public class GetTimeRequest : PlayFabRequestCommon { }

    public class GetTimeResult : PlayFabResultCommon
    {
        /// <summary>The server's current time, UTC.</summary>
        public DateTime Time;
    }

    // Player data.
    public enum UserDataPermission { Private, Public }

    public class UserDataRecord
    {
        public string Value;
        public DateTime LastUpdated;
        public UserDataPermission? Permission;
    }

    public class GetUserDataRequest : PlayFabRequestCommon
    {
        /// <summary>Null or empty: every key.</summary>
        public List<string> Keys;
        /// <summary>Null: the signed-in player.</summary>
        public string PlayFabId;
    }

    public class GetUserDataResult : PlayFabResultCommon
    {
        public Dictionary<string, UserDataRecord> Data;
        public uint DataVersion;
    }

    public class UpdateUserDataRequest : PlayFabRequestCommon
    {
        /// <summary>Key -> value; a null value removes the key.</summary>
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
        public UserDataPermission? Permission;
    }

    public class UpdateUserDataResult : PlayFabResultCommon
    {
        public uint DataVersion;
    }

    // Statistics and leaderboards.
    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
        public uint? Version;
    }

    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
        public uint Version;
    }

    public class UpdatePlayerStatisticsRequest : PlayFabRequestCommon
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult : PlayFabResultCommon { }

    public class GetPlayerStatisticsRequest : PlayFabRequestCommon
    {
        /// <summary>Null or empty: every statistic the player has.</summary>
        public List<string> StatisticNames;
    }

    public class GetPlayerStatisticsResult : PlayFabResultCommon
    {
        public List<StatisticValue> Statistics;
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        public int StatValue;
        /// <summary>Zero-based rank.</summary>
        public int Position;
    }

    public class GetLeaderboardRequest : PlayFabRequestCommon
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
        public int? Version;
    }

    public class GetLeaderboardResult : PlayFabResultCommon
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
        public int Version;
        /// <summary>When the statistic next resets; null when it never does.</summary>
        public DateTime? NextReset;
    }

    public class GetLeaderboardAroundPlayerRequest : PlayFabRequestCommon
    {
        public string StatisticName;
        public int? MaxResultsCount;
        /// <summary>Null: the signed-in player.</summary>
        public string PlayFabId;
        public int? Version;
    }

    public class GetLeaderboardAroundPlayerResult : PlayFabResultCommon
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
        public int Version;
        public DateTime? NextReset;
    }

    // Title-wide data.
    public class GetTitleDataRequest : PlayFabRequestCommon
    {
        /// <summary>Null or empty: every key.</summary>
        public List<string> Keys;
    }

    public class GetTitleDataResult : PlayFabResultCommon
    {
        public Dictionary<string, string> Data;
    }

    public class GetTitleNewsRequest : PlayFabRequestCommon
    {
        public int? Count;
    }

    public class RedeemCouponRequest : PlayFabRequestCommon
    {
        public string CatalogVersion;
        public string CharacterId;
        public string CouponCode;
    }

    public class RedeemCouponResult : PlayFabResultCommon
    {
        public List<ItemInstance> GrantedItems;
    }

    public class ItemInstance
    {
        public string ItemId;
        public string ItemInstanceId;
        public string ItemClass;
        public string DisplayName;
    }

    public class GetTitleNewsResult : PlayFabResultCommon
    {
        public List<TitleNewsItem> News;
    }

    public class TitleNewsItem
    {
        public string NewsId;
        public string Title;
        public string Body;
        public DateTime Timestamp;
    }
}
