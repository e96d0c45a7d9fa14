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

        /// <summary>
        /// Why the last server certificate was refused, or null.
        /// </summary>
        public static Exception LastCaughtCertificateValidationException { get; private set; }

        public static void InitializeNonInteractive(RegistrySettings settings, string certificateThumbprint)
        {
            acceptedThumbprint = certificateThumbprint ?? settings.CertificateThumbprint;
        }

        public static RemoteCertificateValidationCallback GetRemoteCertificateValidationCallback()
        {
            return delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
            {
                LastCaughtCertificateValidationException = null;
                if (errors == SslPolicyErrors.None)
                    return true;
                if (acceptedThumbprint != null && certificate != null
                    && string.Equals(new X509Certificate2(certificate).Thumbprint, acceptedThumbprint.Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
                    return true;
                LastCaughtCertificateValidationException = new System.Security.Authentication.AuthenticationException("The server certificate is not trusted (" + errors + ").");
                return false;
            };
        }
    }
}
