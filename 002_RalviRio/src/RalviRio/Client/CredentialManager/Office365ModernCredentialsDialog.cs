using System.Windows.Forms;
using RalviRio.Common.Types;

namespace RalviRio.Client.CredentialManager
{
    /// <summary>
    /// A Microsoft 365 app registration that signs in with a certificate (modern authentication).
    /// </summary>
    internal sealed class Office365ModernCredentialsDialog : CredentialsDialog
    {
        private Office365ModernCredentialsDialog(CredentialInfo credential)
            : base(CredentialType.Office365_Modern, SR.CredentialTypeOffice365Modern, credential,
                "TenantId", "Tenant ID:", "ApplicationId", "Application (client) ID:", "CertificateThumbprint", "Certificate thumbprint:")
        {
        }

        /// <summary>
        /// Edits the credential, or a new one where it is null; null if cancelled.
        /// </summary>
        public static CredentialInfo ShowDialog(IWin32Window owner, CredentialInfo credential)
        {
            return Run(owner, new Office365ModernCredentialsDialog(credential));
        }
    }
}
