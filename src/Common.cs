using System;

namespace Fentetix
{
    public static class Common
    {
        static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>True when every character of the text is '0' (or '-'), as an unset device id reads.</summary>
        public static bool IsAllZeros(string text)
        {
            foreach (char c in text)
                if (c != '0' && c != '-')
                    return false;
            return true;
        }

        /// <summary>Whole seconds since 1970-01-01 UTC.</summary>
        public static long ToUnixTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }
    }
}
