using System;
using System.Security.Cryptography;
using System.Text;

namespace Fentetix
{
    public static class Encryption
    {
        /// <summary>The SHA-256 of the salted text's UTF-8 bytes, as Base64.</summary>
        public static string GenerateSHA256HashFromSalt(string saltedText)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(saltedText)));
        }
    }
}
