// Stand-in for the PlayFab SDK's settings, error and shared request/result bases (namespace
// PlayFab): PlayFabSettings.TitleId, PlayFabError (Error, ErrorMessage, GenerateErrorReport ...)
// and the PlayFabErrorCode values the stand-in server answers with or the game compares against.
using System.Collections.Generic;
using System.Text;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        /// <summary>The game's title on the server; the in-process stand-in server serves one title whatever it is.</summary>
        public static string TitleId = "StandIn";
    }

    public enum PlayFabErrorCode
    {
        Unknown,
        Success,
        NotAuthenticated,
        InvalidParams,
        AccountNotFound,
        AccountAlreadyLinked,
        LinkedAccountAlreadyClaimed,
        LinkedIdentifierAlreadyClaimed,
        InvalidSteamTicket,
        CustomIdNotLinked,
        StatisticNotFound,
        CouponCodeNotFound,
    }

    public class PlayFabError
    {
        public string ApiEndpoint;
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
        public object CustomData;

        public string GenerateErrorReport()
        {
            var report = new StringBuilder();
            if (!string.IsNullOrEmpty(ApiEndpoint)) report.Append(ApiEndpoint).Append(": ");
            report.Append(ErrorMessage);
            if (ErrorDetails != null)
                foreach (KeyValuePair<string, List<string>> detail in ErrorDetails)
                    report.Append('\n').Append(detail.Key).Append(": ").Append(string.Join(", ", detail.Value));
            return report.ToString();
        }

        public override string ToString() { return GenerateErrorReport(); }
    }

    /// <summary>What every request carries besides its own fields.</summary>
    public class PlayFabRequestCommon
    {
    }

    /// <summary>What every result carries: the request it answers and the caller's customData.</summary>
    public class PlayFabResultCommon
    {
        public PlayFabRequestCommon Request;
        public object CustomData;
    }
}
