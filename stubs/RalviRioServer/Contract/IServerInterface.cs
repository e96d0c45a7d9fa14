// Stand-in for the archive server's interface (the client's "Intf"): the operations that the
// client calls, served by the stand-in engine in stubs/RalviRioServer, remotely over HTTP or
// in-process.
using System;
using RalviRio.Common.Types;
using RalviRio.Common.WorkerFramework;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        void SessionLogout();

        void SessionKeepAlive();

        bool SessionGetUserIsAdmin();

        /// <summary>
        /// Changes the password of the logged-on user; the hashes are ServerConnection.PasswordAuthentication's.
        /// </summary>
        void SessionChangePassword(byte[] oldPasswordHash, byte[] newPasswordHash);

        /// <summary>
        /// The folder (null: the root of all archives the user sees) with its children down to
        /// depth levels.
        /// </summary>
        FolderTreeNode FolderGetChildFolders(string parentFullName, int depth, bool reserved);

        ServerWorkerInfo[] ServerWorkerList();

        string StoreGetGlobalProperty(string name);

        void StoreSetGlobalProperty(string name, string value, string reserved);

        Guid TerminalCreate();

        TerminalMessage[] TerminalReadMessages(Guid terminalID, int timeoutMilliseconds, bool waitForFirst);

        void TerminalClose(Guid terminalID);
    }
}
