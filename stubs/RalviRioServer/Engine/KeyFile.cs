// Stand-in for the archive engine's key file (RalviRioDatabase.DatabaseKeyFileName beside the
// databases): it holds the archive's master key, a random AES key. Without a password the key is
// stored as it is; with one, a copy encrypted under a key derived from the password, and where
// one has been made a second copy under a recovery passphrase, named by its passphrase ID.
// The file has one "Name=Value" line per entry; values are Base64.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace RalviRio
{
    internal sealed class KeyFile
    {
        private const int Iterations = 100000;

        private readonly string path;
        private readonly Dictionary<string, string> entries;
        private string secret;
        private string secretEntry;
        private byte[] masterKey;

        private KeyFile(string path, Dictionary<string, string> entries)
        {
            this.path = path;
            this.entries = entries;
            if (entries.ContainsKey("MasterKey"))
                masterKey = Convert.FromBase64String(entries["MasterKey"]);
        }

        public static KeyFile FromKeyFile(string path)
        {
            Dictionary<string, string> entries = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    entries[line.Substring(0, equals)] = line.Substring(equals + 1);
            }
            return new KeyFile(path, entries);
        }

        /// <summary>
        /// Writes a key file with a new master key and no password.
        /// </summary>
        public static void Create(string path)
        {
            byte[] key = new byte[32];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(key);
            KeyFile keyFile = new KeyFile(path, new Dictionary<string, string>());
            keyFile.entries["MasterKey"] = Convert.ToBase64String(key);
            keyFile.entries["KeyCheck"] = KeyCheck(key);
            keyFile.Save();
        }

        public bool MasterKeyIsPasswordProtected
        {
            get { return entries.ContainsKey("PasswordKey"); }
        }

        /// <summary>
        /// The password that CanDecryptEncryptionKey tries next.
        /// </summary>
        public void SetPassword(string password)
        {
            secret = password;
            secretEntry = "PasswordKey";
        }

        /// <summary>
        /// The recovery passphrase that CanDecryptEncryptionKey tries next.
        /// </summary>
        public void SetRecoveryPassphrase(string passphrase)
        {
            secret = passphrase;
            secretEntry = "RecoveryKey";
        }

        /// <summary>
        /// Whether the password or passphrase set last opens the master key; once it does, the key
        /// stays open for ChangePassword.
        /// </summary>
        public bool CanDecryptEncryptionKey(object reserved)
        {
            if (!MasterKeyIsPasswordProtected)
                return true;
            if (secret == null || !entries.ContainsKey(secretEntry))
                return false;
            byte[] key = Unprotect(Convert.FromBase64String(entries[secretEntry]), secret);
            if (key == null || KeyCheck(key) != entries["KeyCheck"])
                return false;
            masterKey = key;
            return true;
        }

        /// <summary>
        /// The ID of the recovery passphrase that opens this key file; null where it has none.
        /// </summary>
        public string GetPassphraseId()
        {
            string id;
            return entries.TryGetValue("RecoveryID", out id) ? id : null;
        }

        /// <summary>
        /// Protects the master key with the new password and saves the key file; the key must be open
        /// (CanDecryptEncryptionKey). The recovery copy stays as it is.
        /// </summary>
        public void ChangePassword(string newPassword, object reserved)
        {
            if (masterKey == null)
                throw new InvalidOperationException("The master key is not open: the password or recovery passphrase is missing.");
            entries.Remove("MasterKey");
            entries["PasswordKey"] = Convert.ToBase64String(Protect(masterKey, newPassword));
            Save();
        }

        private void Save()
        {
            File.WriteAllLines(path, entries.Select(e => e.Key + "=" + e.Value).ToArray());
        }

        private static string KeyCheck(byte[] key)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(key));
        }

        /// <summary>
        /// Salt, IV and the key encrypted with AES-256-CBC under a key derived from the secret.
        /// </summary>
        private static byte[] Protect(byte[] key, string secret)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            using (Aes aes = CreateAes(secret, salt))
            using (MemoryStream stream = new MemoryStream())
            {
                aes.GenerateIV();
                stream.Write(salt, 0, salt.Length);
                stream.Write(aes.IV, 0, aes.IV.Length);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] encrypted = encryptor.TransformFinalBlock(key, 0, key.Length);
                    stream.Write(encrypted, 0, encrypted.Length);
                }
                return stream.ToArray();
            }
        }

        private static byte[] Unprotect(byte[] data, string secret)
        {
            if (data.Length < 48)
                return null;
            using (Aes aes = CreateAes(secret, data.Take(16).ToArray()))
            {
                aes.IV = data.Skip(16).Take(16).ToArray();
                try
                {
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        return decryptor.TransformFinalBlock(data, 32, data.Length - 32);
                }
                catch (CryptographicException)
                {
                    return null;
                }
            }
        }

        private static Aes CreateAes(string secret, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(secret), salt, Iterations, HashAlgorithmName.SHA256))
                aes.Key = derive.GetBytes(32);
            return aes;
        }
    }
}
