using System.Security.Cryptography;
using System.Text;

namespace RalviRio.Home
{
    internal static class HashHelper
    {
        /// <summary>
        /// The SHA-1 hash of the data as 40 lowercase hex digits.
        /// </summary>
        public static string GetSHA1HashHex(byte[] data)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                StringBuilder stb = new StringBuilder();
                foreach (byte b in sha1.ComputeHash(data))
                {
                    stb.Append(b.ToString("x2"));
                }
                return stb.ToString();
            }
        }
    }
}
