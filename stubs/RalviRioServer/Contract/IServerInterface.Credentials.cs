// Stand-in for the archive server's interface: the stored credentials that connectors use.
using RalviRio.Common.Types;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        CredentialSet CredentialsGet();

        /// <summary>
        /// Stores the credential, as a new one where its CredentialId is 0, and returns its ID.
        /// </summary>
        long CredentialSave(CredentialInfo credential);

        void CredentialDelete(long credentialId);
    }
}
