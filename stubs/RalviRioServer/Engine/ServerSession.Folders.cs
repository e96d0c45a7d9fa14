// Stand-in for the archive engine: archive folders in the FOLDERS table of the master database,
// messages in the MESSAGES table of the file group database.
using System;
using System.Collections.Generic;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;
using RalviRio.Common.WorkerFramework;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public bool FolderExists(string fullName)
        {
            using (FbConnection connection = Database.OpenMaster())
                return FolderID(connection, fullName) != null;
        }

        public void FolderCreate(string fullName)
        {
            RequireAccess(fullName);
            using (FbConnection connection = Database.OpenMaster())
            {
                int slash = fullName.LastIndexOf('/');
                if (slash <= 0 || FolderID(connection, fullName.Substring(0, slash)) == null)
                    throw new ServerException("The parent of the folder '" + fullName + "' does not exist.");
                if (FolderID(connection, fullName) != null)
                    throw new ServerException("The folder '" + fullName + "' exists already.");
                Database.Execute(connection, "INSERT INTO FOLDERS (FULLNAME) VALUES (@p0)", fullName);
            }
        }

        public void FolderMove(Guid terminalID, string fromFullName, string toFullName)
        {
            RequireAccess(fromFullName);
            RequireAccess(toFullName);
            try
            {
                using (FbConnection connection = Database.OpenMaster())
                using (FbTransaction transaction = connection.BeginTransaction())
                {
                    if (FolderID(connection, fromFullName, transaction) == null)
                        throw new ServerException("The folder '" + fromFullName + "' does not exist.");
                    if (toFullName == fromFullName || toFullName.StartsWith(fromFullName + "/"))
                        throw new ServerException("A folder can't be moved into itself.");
                    int slash = toFullName.LastIndexOf('/');
                    if (slash > 0 && FolderID(connection, toFullName.Substring(0, slash), transaction) == null)
                        throw new ServerException("The folder '" + toFullName.Substring(0, slash) + "' does not exist.");
                    foreach (string name in SubtreeOf(connection, transaction, fromFullName))
                    {
                        string newName = toFullName + name.Substring(fromFullName.Length);
                        host.Terminals.Post(terminalID, new TerminalMessage(name + " -> " + newName));
                        if (FolderID(connection, newName, transaction) == null)
                            Execute(connection, transaction, "UPDATE FOLDERS SET FULLNAME = @p0 WHERE FULLNAME = @p1", newName, name);
                        else
                            MergeInto(connection, transaction, name, newName);
                    }
                    transaction.Commit();
                }
            }
            finally
            {
                host.Terminals.Post(terminalID, new TerminalCompletedMessage());
            }
        }

        public void FolderDelete(Guid terminalID, string fullName)
        {
            RequireAccess(fullName);
            try
            {
                List<long> ids = new List<long>();
                using (FbConnection connection = Database.OpenMaster())
                using (FbTransaction transaction = connection.BeginTransaction())
                {
                    foreach (string name in SubtreeOf(connection, transaction, fullName))
                    {
                        host.Terminals.Post(terminalID, new TerminalMessage(name));
                        ids.Add((long)FolderID(connection, name, transaction));
                        Execute(connection, transaction, "DELETE FROM FOLDERS WHERE FULLNAME = @p0", name);
                    }
                    if (ids.Count == 0)
                        throw new ServerException("The folder '" + fullName + "' does not exist.");
                    transaction.Commit();
                }
                using (FbConnection messages = Database.OpenFileGroup())
                {
                    foreach (long id in ids)
                        Database.Execute(messages, "DELETE FROM MESSAGES WHERE FOLDERID = @p0", id);
                }
            }
            finally
            {
                host.Terminals.Post(terminalID, new TerminalCompletedMessage());
            }
        }

        public RenameWarning ArchiveGetRenameWarnings(string fromFullName, string toFullName)
        {
            RenameWarning warnings = RenameWarning.None;
            using (FbConnection connection = Database.OpenMaster())
            {
                if (FolderID(connection, toFullName) != null)
                    warnings |= RenameWarning.TargetExists;
                if (Database.Scalar(connection, "SELECT NAME FROM USERS WHERE LOWER(NAME) = @p0", fromFullName) != null)
                    warnings |= RenameWarning.ArchiveOfUser;
            }
            return warnings;
        }

        /// <summary>
        /// Only an administrator changes another user's archive.
        /// </summary>
        private void RequireAccess(string fullName)
        {
            if (fullName.Split('/')[0] != UserName.ToLowerInvariant() && !SessionGetUserIsAdmin())
                throw new ServerAccessDeniedException();
        }

        private long? FolderID(FbConnection connection, string fullName, FbTransaction transaction = null)
        {
            using (FbCommand command = Database.CreateCommand(connection, "SELECT ID FROM FOLDERS WHERE FULLNAME = @p0", fullName))
            {
                command.Transaction = transaction;
                object id = command.ExecuteScalar();
                return id == null || id == DBNull.Value ? (long?)null : Convert.ToInt64(id);
            }
        }

        private List<string> SubtreeOf(FbConnection connection, FbTransaction transaction, string fullName)
        {
            List<string> names = new List<string>();
            using (FbCommand command = Database.CreateCommand(connection, "SELECT FULLNAME FROM FOLDERS WHERE FULLNAME = @p0 OR FULLNAME STARTING WITH @p1", fullName, fullName + "/"))
            {
                command.Transaction = transaction;
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                }
            }
            return names;
        }

        /// <summary>
        /// A folder moved onto an existing one: its messages go there and it is removed.
        /// </summary>
        private void MergeInto(FbConnection connection, FbTransaction transaction, string fromName, string toName)
        {
            long fromID = (long)FolderID(connection, fromName, transaction);
            long toID = (long)FolderID(connection, toName, transaction);
            using (FbConnection messages = Database.OpenFileGroup())
                Database.Execute(messages, "UPDATE MESSAGES SET FOLDERID = @p0 WHERE FOLDERID = @p1", toID, fromID);
            Execute(connection, transaction, "DELETE FROM FOLDERS WHERE ID = @p0", fromID);
        }

        private void Execute(FbConnection connection, FbTransaction transaction, string sql, params object[] values)
        {
            using (FbCommand command = Database.CreateCommand(connection, sql, values))
            {
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
        }
    }
}
