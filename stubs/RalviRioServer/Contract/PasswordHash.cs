// Stand-in for the archive server's password credential: the hash that the client sends at
// logon and that the server keeps for each user.
using System.Security.Cryptography;
using System.Text;

namespace RalviRio.Common.Interfaces
{
    public static class PasswordHash
    {
        public static byte[] Compute(string userName, string password)
        {
            using (SHA256 sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(userName.ToLowerInvariant() + "\n" + (password ?? "")));
        }
    }
}
