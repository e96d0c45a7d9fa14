using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Passwords kept in the registry, encrypted for the user (DPAPI) and base64-encoded.
/// </summary>
internal static class PasswordProtector
{
    public static string DecryptPassword(string protectedPassword)
    {
        if (string.IsNullOrEmpty(protectedPassword))
            return null;
        return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedPassword), null, DataProtectionScope.CurrentUser));
    }
}
