using System.Windows.Forms;
using RalviRio.Common.Types;

namespace RalviRio.Client.CredentialManager
{
    /// <summary>
    /// The certificate whose key signs the envelopes of archived messages.
    /// </summary>
    internal sealed class SignedEnvelopeCredentialsDialog : CredentialsDialog
    {
        private SignedEnvelopeCredentialsDialog(CredentialInfo credential)
            : base(CredentialType.SignedEnvelope, SR.CredentialTypeSignedEnvelope, credential,
                "CertificateThumbprint", "Certificate thumbprint:")
        {
        }

        /// <summary>
        /// Edits the credential, or a new one where it is null; null if cancelled.
        /// </summary>
        public static CredentialInfo ShowDialog(IWin32Window owner, CredentialInfo credential)
        {
            return Run(owner, new SignedEnvelopeCredentialsDialog(credential));
        }
    }
}
