// Stand-in for the archive engine's session: the server operations (IServerInterface) done for
// one logged-on user on the archive's databases.
using System;
using System.Collections.Generic;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;
using RalviRio.Common.WorkerFramework;

namespace RalviRio
{
    internal sealed partial class ServerSession : IServerInterface
    {
        private readonly SessionHost host;

        public ServerSession(SessionHost host, string userName)
        {
            this.host = host;
            UserName = userName;
            SessionID = Guid.NewGuid();
        }

        public Guid SessionID { get; private set; }

        public string UserName { get; private set; }

        private RalviRioDatabase Database
        {
            get { return host.Database; }
        }

        public void SessionLogout()
        {
            host.EndSession(SessionID);
        }

        public void SessionKeepAlive()
        {
            host.GetSession(SessionID);
        }

        public bool SessionGetUserIsAdmin()
        {
            using (FbConnection connection = Database.OpenMaster())
                return Convert.ToInt32(Database.Scalar(connection, "SELECT ISADMIN FROM USERS WHERE NAME = @p0", UserName)) != 0;
        }

        public void SessionChangePassword(byte[] oldPasswordHash, byte[] newPasswordHash)
        {
            using (FbConnection connection = Database.OpenMaster())
            {
                if (Database.Execute(connection, "UPDATE USERS SET PASSWORDHASH = @p0 WHERE NAME = @p1 AND PASSWORDHASH = @p2",
                        Convert.ToBase64String(newPasswordHash), UserName, Convert.ToBase64String(oldPasswordHash)) != 1)
                    throw new ServerLoginFailedException();
            }
        }

        public string StoreGetGlobalProperty(string name)
        {
            using (FbConnection connection = Database.OpenMaster())
                return Database.Scalar(connection, "SELECT PROPVALUE FROM GLOBALPROPERTIES WHERE NAME = @p0", name) as string;
        }

        public void StoreSetGlobalProperty(string name, string value, string reserved)
        {
            using (FbConnection connection = Database.OpenMaster())
                Database.Execute(connection, "UPDATE OR INSERT INTO GLOBALPROPERTIES (NAME, PROPVALUE) VALUES (@p0, @p1) MATCHING (NAME)", name, value);
        }

        public FolderTreeNode FolderGetChildFolders(string parentFullName, int depth, bool reserved)
        {
            List<string> names = ReadableFolders().Values.ToList();
            string parent = parentFullName ?? "";
            if (parent.Length > 0 && !names.Contains(parent))
                throw new ServerException("The folder '" + parent + "' does not exist.");
            FolderTreeNode node = new FolderTreeNode { FullName = parent, Name = parent.Split('/').Last(), Level = Level(parent) };
            AddChildren(node, names, depth);
            return node;
        }

        /// <summary>
        /// The folders (by ID) that the user sees: an administrator all, a user those of his archive.
        /// </summary>
        private Dictionary<long, string> ReadableFolders()
        {
            Dictionary<long, string> folders = new Dictionary<long, string>();
            bool isAdmin = SessionGetUserIsAdmin();
            using (FbConnection connection = Database.OpenMaster())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT ID, FULLNAME FROM FOLDERS"))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (isAdmin || ArchiveOf(reader.GetString(1)) == UserName.ToLowerInvariant())
                        folders[reader.GetInt64(0)] = reader.GetString(1);
                }
            }
            return folders;
        }

        private static string ArchiveOf(string fullName)
        {
            return fullName.Split('/')[0];
        }

        private static int Level(string fullName)
        {
            return fullName.Length == 0 ? 0 : fullName.Split('/').Length;
        }

        private static void AddChildren(FolderTreeNode node, List<string> names, int depth)
        {
            string prefix = node.FullName.Length == 0 ? "" : node.FullName + "/";
            List<string> children = names.Where(n => n.StartsWith(prefix) && Level(n) == node.Level + 1).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
            node.HasChildFolders = children.Count > 0;
            if (depth <= 0)
                return;
            foreach (string child in children)
            {
                FolderTreeNode childNode = new FolderTreeNode { FullName = child, Name = child.Substring(prefix.Length), Level = node.Level + 1 };
                node.ChildFolders.Add(childNode);
                AddChildren(childNode, names, depth - 1);
            }
        }

        public ServerWorkerInfo[] ServerWorkerList()
        {
            return host.Workers.Values.OrderBy(w => w.Started).ToArray();
        }

        public Guid TerminalCreate()
        {
            return host.Terminals.Create();
        }

        public TerminalMessage[] TerminalReadMessages(Guid terminalID, int timeoutMilliseconds, bool waitForFirst)
        {
            return host.Terminals.Read(terminalID, timeoutMilliseconds, waitForFirst);
        }

        public void TerminalClose(Guid terminalID)
        {
            host.Terminals.Close(terminalID);
        }
    }
}
