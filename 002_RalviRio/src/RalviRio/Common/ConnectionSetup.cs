using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace RalviRio.Common
{
    /// <summary>
    /// How server certificates are checked: a valid certificate, or the one whose thumbprint the
    /// settings or the command line name.
    /// </summary>
    internal static class ConnectionSetup
    {
        private static string acceptedThumbprint;

        public static void InitializeNonInteractive(RegistrySettings settings, string certificateThumbprint)
        {
            acceptedThumbprint = certificateThumbprint ?? settings.CertificateThumbprint;
        }

        public static RemoteCertificateValidationCallback GetRemoteCertificateValidationCallback()
        {
            return delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
            {
                if (errors == SslPolicyErrors.None)
                    return true;
                return acceptedThumbprint != null && certificate != null
                    && string.Equals(new X509Certificate2(certificate).Thumbprint, acceptedThumbprint.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
            };
        }
    }
}
