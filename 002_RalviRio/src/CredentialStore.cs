using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

/// <summary>
/// Secrets of the client kept per user: each value under its key in the user's registry, encrypted
/// for the user (DPAPI) where protection is asked for. A null value removes the key.
/// </summary>
internal sealed class CredentialStore
{
    public enum CredentialStoreKind
    {
        Enterprise,
        Home
    }

    public const string CmdLineKey = "CmdLine";
    public const string ClientLoginUsernameKey = "ClientLoginUsername";
    public const string ClientLoginPasswordKey = "ClientLoginPassword";
    public const string ClientLoginAuthenticationKey = "ClientLoginAuthentication";

    private readonly string keyPath;

    public CredentialStore(CredentialStoreKind kind)
    {
        keyPath = @"SOFTWARE\zaldatix\RalviRio\Credentials\" + kind;
    }

    public string this[string key, bool protect]
    {
        get
        {
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                string stored = rk == null ? null : rk.GetValue(key) as string;
                if (stored == null || !protect)
                    return stored;
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser));
            }
        }
        set
        {
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                if (value == null)
                    rk.DeleteValue(key, false);
                else
                    rk.SetValue(key, protect ? Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser)) : value);
            }
        }
    }
}
