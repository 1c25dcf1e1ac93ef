// Stand-in for the PlayFab client API (PlayFab.PlayFabClientAPI) and its server: an in-process
// server keeping accounts by custom ID (and Steam ticket), user data and statistics in
// persistentDataPath/playfab-standin.json, leaderboards sorted from the stored statistics of all
// accounts, title data from Resources/PlayFabTitleData.json; every answer reaches its callback on a
// later frame through a hidden runner. CloudScript functions are not run: they answer an empty
// result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        /// <summary>True once a login has answered, until the world is reset (a new start).</summary>
        public static bool IsClientLoggedIn() { return StandInServer.Current != null; }

        /// <summary>
        /// extraHeaders is accepted but never read, here and in every call below, whereas the
        /// PlayFab SDK sends these extra headers with its HTTP request.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Login("LoginWithCustomID", request, request.CustomId, request.CreateAccount == true, a => a.CustomId, (a, id) => a.CustomId = id, resultCallback, errorCallback, customData);
        }

        /// <summary>
        /// Steam cannot check a ticket here: a non-empty ticket stands for the Steam identity itself; an
        /// empty one (no Steam user signed in) is refused as InvalidSteamTicket.
        /// </summary>
        public static void LoginWithSteam(LoginWithSteamRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (string.IsNullOrEmpty(request.SteamTicket))
            {
                StandInServer.Answer<LoginResult>("LoginWithSteam", request, () => throw StandInServer.Fail(PlayFabErrorCode.InvalidSteamTicket, "Steam ticket is missing or invalid"), resultCallback, errorCallback, customData, false);
                return;
            }
            Login("LoginWithSteam", request, request.SteamTicket, request.CreateAccount == true, a => a.SteamId, (a, id) => a.SteamId = id, resultCallback, errorCallback, customData);
        }

        static void Login(string api, PlayFabRequestCommon request, string id, bool createAccount, Func<StandInServer.Account, string> idOf, Action<StandInServer.Account, string> setId, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData)
        {
            StandInServer.Answer(api, request, () =>
            {
                if (string.IsNullOrEmpty(id)) throw StandInServer.Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
                StandInServer.Account account = StandInServer.Accounts.FirstOrDefault(a => idOf(a) == id);
                bool created = false;
                if (account == null)
                {
                    if (!createAccount) throw StandInServer.Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                    account = StandInServer.CreateAccount();
                    setId(account, id);
                    created = true;
                }
                DateTime? lastLogin = account.LastLogin;
                account.LastLogin = DateTime.UtcNow;
                StandInServer.Save();
                return new LoginResult
                {
                    PlayFabId = account.PlayFabId,
                    SessionTicket = account.PlayFabId + "-" + Guid.NewGuid().ToString("N"),
                    NewlyCreated = created,
                    LastLoginTime = lastLogin,
                };
            }, resultCallback, errorCallback, customData, false, r => StandInServer.SignIn(r.PlayFabId));
        }

        public static void LinkCustomID(LinkCustomIDRequest request, Action<LinkCustomIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("LinkCustomID", request, () =>
            {
                if (string.IsNullOrEmpty(request.CustomId)) throw StandInServer.Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
                Link(request.CustomId, request.ForceLink == true, a => a.CustomId, (a, id) => a.CustomId = id, PlayFabErrorCode.LinkedIdentifierAlreadyClaimed);
                return new LinkCustomIDResult();
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>As LoginWithSteam: a non-empty ticket stands for the Steam identity.</summary>
        public static void LinkSteamAccount(LinkSteamAccountRequest request, Action<LinkSteamAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("LinkSteamAccount", request, () =>
            {
                if (string.IsNullOrEmpty(request.SteamTicket)) throw StandInServer.Fail(PlayFabErrorCode.InvalidSteamTicket, "Steam ticket is missing or invalid");
                Link(request.SteamTicket, request.ForceLink == true, a => a.SteamId, (a, id) => a.SteamId = id, PlayFabErrorCode.LinkedAccountAlreadyClaimed);
                return new LinkSteamAccountResult();
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>
        /// Links an identity to the signed-in account. Claimed by another account: refused unless
        /// forceLink, which moves it over. The account already holding a different one: refused.
        /// </summary>
        static void Link(string id, bool forceLink, Func<StandInServer.Account, string> idOf, Action<StandInServer.Account, string> setId, PlayFabErrorCode claimedError)
        {
            StandInServer.Account me = StandInServer.Current;
            if (idOf(me) == id) return;
            if (!string.IsNullOrEmpty(idOf(me))) throw StandInServer.Fail(PlayFabErrorCode.AccountAlreadyLinked, "Account already linked");
            StandInServer.Account other = StandInServer.Accounts.FirstOrDefault(a => idOf(a) == id);
            if (other != null)
            {
                if (!forceLink) throw StandInServer.Fail(claimedError, "The identifier is already linked to another account");
                setId(other, null);
            }
            setId(me, id);
            StandInServer.Save();
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetAccountInfo", request, () =>
            {
                StandInServer.Account me = StandInServer.Current;
                return new GetAccountInfoResult
                {
                    AccountInfo = new UserAccountInfo
                    {
                        PlayFabId = me.PlayFabId,
                        Created = me.Created,
                        CustomIdInfo = me.CustomId == null ? null : new UserCustomIdInfo { CustomId = me.CustomId },
                        SteamInfo = me.SteamId == null ? null : new UserSteamInfo { SteamId = me.SteamId },
                    },
                };
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>The game's CloudScript functions live on the real server and are not run: the answer is an empty result.</summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("ExecuteCloudScript", request, () =>
            {
                if (string.IsNullOrEmpty(request.FunctionName)) throw StandInServer.Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
                return new ExecuteCloudScriptResult { FunctionName = request.FunctionName, FunctionResult = null, Error = null };
            }, resultCallback, errorCallback, customData);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetTime", request, () => new GetTimeResult { Time = DateTime.UtcNow }, resultCallback, errorCallback, customData);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetUserData", request, () =>
            {
                StandInServer.Account account = StandInServer.Current;
                bool own = string.IsNullOrEmpty(request.PlayFabId) || request.PlayFabId == account.PlayFabId;
                if (!own)
                {
                    account = StandInServer.Accounts.FirstOrDefault(a => a.PlayFabId == request.PlayFabId);
                    if (account == null) throw StandInServer.Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                }
                var data = new Dictionary<string, UserDataRecord>();
                foreach (KeyValuePair<string, StandInServer.DataRecord> pair in account.UserData)
                {
                    if (request.Keys != null && request.Keys.Count > 0 && !request.Keys.Contains(pair.Key)) continue;
                    // Another player's private data is not shown.
                    if (!own && pair.Value.Permission != UserDataPermission.Public) continue;
                    data[pair.Key] = new UserDataRecord { Value = pair.Value.Value, LastUpdated = pair.Value.LastUpdated, Permission = pair.Value.Permission };
                }
                return new GetUserDataResult { Data = data, DataVersion = account.DataVersion };
            }, resultCallback, errorCallback, customData);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("UpdateUserData", request, () =>
            {
                StandInServer.Account me = StandInServer.Current;
                DateTime now = DateTime.UtcNow;
                if (request.Data != null)
                    foreach (KeyValuePair<string, string> pair in request.Data)
                    {
                        if (pair.Value == null) me.UserData.Remove(pair.Key);
                        else me.UserData[pair.Key] = new StandInServer.DataRecord { Value = pair.Value, LastUpdated = now, Permission = request.Permission ?? UserDataPermission.Private };
                    }
                if (request.KeysToRemove != null)
                    foreach (string key in request.KeysToRemove) me.UserData.Remove(key);
                me.DataVersion++;
                StandInServer.Save();
                return new UpdateUserDataResult { DataVersion = me.DataVersion };
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>Each update replaces the stored value (the statistic's "last" aggregation).</summary>
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("UpdatePlayerStatistics", request, () =>
            {
                if (request.Statistics == null || request.Statistics.Any(s => string.IsNullOrEmpty(s.StatisticName)))
                    throw StandInServer.Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
                foreach (StatisticUpdate update in request.Statistics)
                    StandInServer.SetStatistic(StandInServer.Current, update.StatisticName, update.Value);
                StandInServer.Save();
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback, customData);
        }

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetPlayerStatistics", request, () =>
            {
                var statistics = new List<StatisticValue>();
                foreach (KeyValuePair<string, StandInServer.Statistic> pair in StandInServer.Current.Statistics)
                {
                    if (request.StatisticNames != null && request.StatisticNames.Count > 0 && !request.StatisticNames.Contains(pair.Key)) continue;
                    statistics.Add(new StatisticValue { StatisticName = pair.Key, Value = pair.Value.Value, Version = 0 });
                }
                return new GetPlayerStatisticsResult { Statistics = statistics };
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>Statistics here have one version (0) and never reset, so NextReset is null.</summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetLeaderboard", request, () =>
            {
                if (string.IsNullOrEmpty(request.StatisticName) || request.StartPosition < 0) throw StandInServer.Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
                List<PlayerLeaderboardEntry> ranking = StandInServer.Ranking(request.StatisticName, request.Version);
                int count = Mathf.Clamp(request.MaxResultsCount ?? 10, 0, 100);
                return new GetLeaderboardResult { Leaderboard = ranking.Skip(request.StartPosition).Take(count).ToList(), Version = 0, NextReset = null };
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>
        /// The entries around the player, the player in the middle where the board allows. A player
        /// without the statistic is not ranked: the answer is that player alone at position 0 with 0.
        /// </summary>
        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetLeaderboardAroundPlayer", request, () =>
            {
                if (string.IsNullOrEmpty(request.StatisticName)) throw StandInServer.Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
                string playFabId = string.IsNullOrEmpty(request.PlayFabId) ? StandInServer.Current.PlayFabId : request.PlayFabId;
                if (StandInServer.Accounts.All(a => a.PlayFabId != playFabId)) throw StandInServer.Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                List<PlayerLeaderboardEntry> ranking = StandInServer.Ranking(request.StatisticName, request.Version);
                int count = Mathf.Clamp(request.MaxResultsCount ?? 10, 1, 100);
                int at = ranking.FindIndex(e => e.PlayFabId == playFabId);
                List<PlayerLeaderboardEntry> window;
                if (at < 0)
                {
                    window = new List<PlayerLeaderboardEntry> { new PlayerLeaderboardEntry { PlayFabId = playFabId, StatValue = 0, Position = 0 } };
                }
                else
                {
                    int start = Mathf.Clamp(at - (count - 1) / 2, 0, Mathf.Max(0, ranking.Count - count));
                    window = ranking.Skip(start).Take(count).ToList();
                }
                return new GetLeaderboardAroundPlayerResult { Leaderboard = window, Version = 0, NextReset = null };
            }, resultCallback, errorCallback, customData);
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetTitleData", request, () =>
            {
                Dictionary<string, string> all = StandInServer.TitleData();
                var data = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> pair in all)
                    if (request.Keys == null || request.Keys.Count == 0 || request.Keys.Contains(pair.Key)) data[pair.Key] = pair.Value;
                return new GetTitleDataResult { Data = data };
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>
        /// Redeems a promo code once: a code the server knows (only one a test added) grants its
        /// items and is used up; any other code fails with CouponCodeNotFound.
        /// </summary>
        public static void RedeemCoupon(RedeemCouponRequest request, Action<RedeemCouponResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("RedeemCoupon", request, () =>
            {
                string code = request.CouponCode ?? "";
                List<string> items;
                if (!StandInServer.Coupons.TryGetValue(code, out items))
                    throw StandInServer.Fail(PlayFabErrorCode.CouponCodeNotFound, "Coupon code not found");
                StandInServer.Coupons.Remove(code);
                StandInServer.Save();
                // The granted items only come back in the result, since there is no inventory
                // here; the real RedeemCoupon adds the coupon's items to the player's inventory.
                return new RedeemCouponResult { GrantedItems = items.Select(i => new ItemInstance { ItemId = i, ItemInstanceId = Guid.NewGuid().ToString("N") }).ToList() };
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>The newest first, at most Count (default 10), from Resources/PlayFabTitleNews.json when present.</summary>
        public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            StandInServer.Answer("GetTitleNews", request, () =>
            {
                int count = Mathf.Clamp(request.Count ?? 10, 0, 100);
                return new GetTitleNewsResult { News = StandInServer.TitleNews().OrderByDescending(n => n.Timestamp).Take(count).ToList() };
            }, resultCallback, errorCallback, customData);
        }
    }

    /// <summary>
    /// Hooks for tests (a test's own calls; the game never calls these).
    /// </summary>
    public static class StandIn
    {
        /// <summary>Forgets the login and pending answers and re-reads the state file, as a new start of the game would.</summary>
        public static void Restart() { StandInServer.Restart(); }

        /// <summary>Sets a statistic of any account (another player's or a team's), creating a bare account with that PlayFabId if none exists.</summary>
        public static void SetStatistic(string playFabId, string statisticName, int value)
        {
            StandInServer.Account account = StandInServer.Accounts.FirstOrDefault(a => a.PlayFabId == playFabId);
            if (account == null)
            {
                account = new StandInServer.Account { PlayFabId = playFabId, Created = DateTime.UtcNow };
                StandInServer.Accounts.Add(account);
            }
            StandInServer.SetStatistic(account, statisticName, value);
            StandInServer.Save();
        }

        /// <summary>The PlayFabId of the account linked to a custom ID, or null.</summary>
        public static string FindAccountByCustomId(string customId)
        {
            return StandInServer.Accounts.FirstOrDefault(a => a.CustomId == customId)?.PlayFabId;
        }

        /// <summary>Sets a title data value on the server, over the one from Resources/PlayFabTitleData.json.</summary>
        public static void SetTitleData(string key, string value)
        {
            StandInServer.TitleDataOverrides[key] = value;
            StandInServer.Save();
        }

        /// <summary>Adds a promo code the server will redeem once, granting these catalog items.</summary>
        public static void AddCoupon(string code, params string[] itemIds)
        {
            StandInServer.Coupons[code] = new List<string>(itemIds);
            StandInServer.Save();
        }

        /// <summary>The file the server state lives in.</summary>
        public static string StatePath { get { return StandInServer.FilePath; } }
    }

    /// <summary>The in-process server: its stored state, the signed-in session and the answer queue.</summary>
    static class StandInServer
    {
        internal sealed class DataRecord
        {
            public string Value;
            public DateTime LastUpdated;
            public UserDataPermission Permission;
        }

        internal sealed class Statistic
        {
            public int Value;
            public DateTime Updated;
        }

        internal sealed class Account
        {
            public string PlayFabId;
            public string CustomId;
            public string SteamId;
            public DateTime Created;
            public DateTime? LastLogin;
            public uint DataVersion;
            public Dictionary<string, DataRecord> UserData = new Dictionary<string, DataRecord>();
            public Dictionary<string, Statistic> Statistics = new Dictionary<string, Statistic>();
        }

        sealed class State
        {
            public List<Account> Accounts = new List<Account>();
            public Dictionary<string, string> TitleData = new Dictionary<string, string>();
            public Dictionary<string, List<string>> Coupons = new Dictionary<string, List<string>>();
        }

        sealed class Failure : Exception
        {
            internal readonly PlayFabErrorCode code;
            internal Failure(PlayFabErrorCode code, string message) : base(message) { this.code = code; }
        }

        static State state;
        static string loadedFrom;
        static string sessionId;

        internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playfab-standin.json"); } }

        /// <summary>The stored state, read on first use and again when persistentDataPath changed.</summary>
        static State Loaded
        {
            get
            {
                string path = FilePath;
                if (state == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    state = File.Exists(path) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(path)) ?? new State() : new State();
                }
                return state;
            }
        }

        internal static List<Account> Accounts { get { return Loaded.Accounts; } }
        internal static Dictionary<string, string> TitleDataOverrides { get { return Loaded.TitleData; } }
        internal static Dictionary<string, List<string>> Coupons { get { return Loaded.Coupons; } }

        internal static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Loaded, Formatting.Indented)); }

        /// <summary>The signed-in account; null before a login answered or after the world was reset.</summary>
        internal static Account Current
        {
            get
            {
                if (sessionId == null) return null;
                if (!runner) { sessionId = null; return null; }
                return Accounts.FirstOrDefault(a => a.PlayFabId == sessionId);
            }
        }

        internal static void SignIn(string playFabId) { sessionId = playFabId; }

        internal static void Restart()
        {
            sessionId = null;
            state = null;
            queue.Clear();
        }

        internal static Account CreateAccount()
        {
            string id;
            do id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
            while (Accounts.Any(a => a.PlayFabId == id));
            var account = new Account { PlayFabId = id, Created = DateTime.UtcNow };
            Accounts.Add(account);
            return account;
        }

        internal static void SetStatistic(Account account, string name, int value)
        {
            account.Statistics[name] = new Statistic { Value = value, Updated = DateTime.UtcNow };
        }

        /// <summary>Every account holding the statistic, highest first; equal values by who reached them first.</summary>
        internal static List<PlayerLeaderboardEntry> Ranking(string statisticName, int? version)
        {
            if (version.HasValue && version.Value != 0) return new List<PlayerLeaderboardEntry>();
            return Accounts.Where(a => a.Statistics.ContainsKey(statisticName))
                .Select(a => (account: a, stat: a.Statistics[statisticName]))
                .OrderByDescending(x => x.stat.Value).ThenBy(x => x.stat.Updated)
                .Select((x, i) => new PlayerLeaderboardEntry { PlayFabId = x.account.PlayFabId, StatValue = x.stat.Value, Position = i })
                .ToList();
        }

        internal static Dictionary<string, string> TitleData()
        {
            string text = Resources.Load<TextAsset>("PlayFabTitleData")?.text;
            Dictionary<string, string> data = string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
            data = data ?? new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in TitleDataOverrides)
                data[pair.Key] = pair.Value;
            return data;
        }

        internal static List<TitleNewsItem> TitleNews()
        {
            string text = Resources.Load<TextAsset>("PlayFabTitleNews")?.text;
            if (string.IsNullOrWhiteSpace(text)) return new List<TitleNewsItem>();
            return JsonConvert.DeserializeObject<List<TitleNewsItem>>(text) ?? new List<TitleNewsItem>();
        }

        internal static Exception Fail(PlayFabErrorCode code, string message) { return new Failure(code, message); }

        /// <summary>
        /// Serves a call now (the server's work) and queues its answer for a later frame. A call
        /// that needs a login, made before one answered, fails with NotAuthenticated.
        /// </summary>
        internal static void Answer<TResult>(string api, PlayFabRequestCommon request, Func<TResult> serve, Action<TResult> resultCallback, Action<PlayFabError> errorCallback, object customData, bool needsLogin = true, Action<TResult> onAnswered = null) where TResult : PlayFabResultCommon
        {
            TResult result = null;
            PlayFabError error = null;
            try
            {
                // A call made before login becomes an asynchronous NotAuthenticated error on a
                // later frame. The PlayFab SDK instead throws a PlayFabException (NotLoggedIn) at
                // once from the calling method and makes no request.
                if (needsLogin && Current == null) throw Fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
                result = serve();
                result.Request = request;
                result.CustomData = customData;
            }
            catch (Failure f)
            {
                bool unauthorized = f.code == PlayFabErrorCode.NotAuthenticated;
                error = new PlayFabError
                {
                    ApiEndpoint = "/Client/" + api,
                    HttpCode = unauthorized ? 401 : 400,
                    HttpStatus = unauthorized ? "Unauthorized" : "BadRequest",
                    Error = f.code,
                    ErrorMessage = f.Message,
                    CustomData = customData,
                };
            }
            Later(() =>
            {
                if (error != null)
                {
                    if (errorCallback != null) errorCallback(error);
                    else Debug.LogError(error.GenerateErrorReport());
                    return;
                }
                onAnswered?.Invoke(result);
                resultCallback?.Invoke(result);
            });
        }

        // The answer queue, stepped by a hidden runner once per frame.
        static readonly List<(int frame, Action answer)> queue = new List<(int, Action)>();
        static Runner runner;

        sealed class Runner : MonoBehaviour
        {
            void Update() { Step(); }
        }

        static void Later(Action answer)
        {
            if (!runner)
            {
                // No runner: first use, or StandInPlayer.Reset() dropped the world with its pending answers.
                queue.Clear();
                GameObject go = new GameObject("[PlayFab]");
                go.hideFlags = HideFlags.HideAndDontSave;
                runner = go.AddComponent<Runner>();
            }
            queue.Add((Time.frameCount, answer));
        }

        /// <summary>Runs the answers queued on an earlier frame, in the order the calls were made.</summary>
        static void Step()
        {
            int frame = Time.frameCount;
            List<(int frame, Action answer)> due = queue.Where(q => q.frame < frame).ToList();
            queue.RemoveAll(q => q.frame < frame);
            foreach (var q in due)
            {
                try { q.answer(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
