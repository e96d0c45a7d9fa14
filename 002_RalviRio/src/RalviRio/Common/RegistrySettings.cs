using Microsoft.Win32;
using RalviRio.Common.Types;

namespace RalviRio.Common
{
    /// <summary>
    /// The client settings an administrator sets in the registry (HKLM over HKCU): each one set
    /// there wins over the command line, but for the certificate thumbprint (ConnectionSetup).
    /// </summary>
    internal sealed class RegistrySettings
    {
        private const string Key = @"SOFTWARE\zaldatix\RalviRio\Client";

        public string ServerName { get; private set; }

        /// <summary>
        /// A culture name, "(System)", or null when not set.
        /// </summary>
        public string Language { get; private set; }

        public AuthType Auth { get; private set; }

        public bool? RememberPassword { get; private set; }

        /// <summary>
        /// The thumbprint of a server certificate to accept, or null.
        /// </summary>
        public string CertificateThumbprint { get; private set; }

        public static RegistrySettings CreateFromRegistry()
        {
            RegistrySettings settings = new RegistrySettings();
            settings.ServerName = Read("ServerName") as string;
            settings.Language = Read("Language") as string;
            settings.Auth = Read("Authentication") is int auth && auth == (int)AuthType.Windows ? AuthType.Windows : AuthType.Standard;
            object remember = Read("RememberPassword");
            settings.RememberPassword = remember is int r ? r != 0 : (bool?)null;
            settings.CertificateThumbprint = Read("CertificateThumbprint") as string;
            return settings;
        }

        private static object Read(string name)
        {
            foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                using (RegistryKey key = root.OpenSubKey(Key))
                {
                    object value = key == null ? null : key.GetValue(name);
                    if (value != null)
                        return value;
                }
            }
            return null;
        }
    }
}
