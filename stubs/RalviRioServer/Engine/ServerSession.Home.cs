// Stand-in for the archive engine: the file group, search index and maintenance operations and
// the update and telemetry settings of the Home edition. A search index is the file
// Index<ID>.dat in the archive directory (ID: the archive's top-level folder); its first line is
// "RalviRioIndex<TAB>version<TAB>message count", then one line per word: the word, a tab and the
// IDs of the messages holding it. The recovery record is RalviRioFileGroup.recovery beside the
// file group database: one line per folder that holds messages, its ID, a tab and its full name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using RalviRio.Common.Interfaces;
using RalviRio.Common.WorkerFramework;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        private const int IndexVersion = 2;
        private const string RecoveryRecordFileName = "RalviRioFileGroup.recovery";

        public FileGroupInfo[] FileGroupList(bool reserved)
        {
            return Database.FileGroupList(reserved);
        }

        public void FileGroupUpgrade(Guid terminalID, int fileGroupID)
        {
            try
            {
                using (FbConnection messages = Database.OpenFileGroup())
                {
                    if (Database.Scalar(messages, "SELECT RDB$INDEX_NAME FROM RDB$INDICES WHERE RDB$INDEX_NAME = @p0", "MESSAGES_FOLDER") == null)
                    {
                        host.Terminals.Post(terminalID, new TerminalMessage("Creating the index of messages by folder"));
                        Database.Execute(messages, "CREATE INDEX MESSAGES_FOLDER ON MESSAGES (FOLDERID)");
                    }
                    if (Database.Scalar(messages, "SELECT RDB$FIELD_NAME FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'MESSAGES' AND RDB$FIELD_NAME = @p0", "ARCHIVED") == null)
                    {
                        host.Terminals.Post(terminalID, new TerminalMessage("Adding the archive date of messages"));
                        Database.Execute(messages, "ALTER TABLE MESSAGES ADD ARCHIVED TIMESTAMP");
                    }
                }
                StoreSetGlobalProperty("filegroup.schema", RalviRioDatabase.FileGroupSchemaVersion.ToString(), null);
            }
            finally
            {
                host.Terminals.Post(terminalID, new TerminalCompletedMessage());
            }
        }

        public IndexInfo[] IndexList()
        {
            int fileGroupID = Database.FileGroupList(false)[0].FileGroupID;
            List<IndexInfo> list = new List<IndexInfo>();
            using (FbConnection connection = Database.OpenMaster())
            {
                bool isAdmin = SessionGetUserIsAdmin();
                using (FbCommand command = Database.CreateCommand(connection, "SELECT ID, FULLNAME FROM FOLDERS WHERE POSITION('/' IN FULLNAME) = 0 ORDER BY FULLNAME"))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString(1);
                        if (!isAdmin && name != UserName.ToLowerInvariant())
                            continue;
                        IndexInfo info = new IndexInfo { FolderFullName = name, FileGroupID = fileGroupID };
                        string fileName = IndexFileName(reader.GetInt64(0));
                        info.FileExists = File.Exists(fileName);
                        if (info.FileExists)
                        {
                            int version, count;
                            if (TryReadIndexHeader(File.ReadLines(fileName).FirstOrDefault(), out version, out count))
                            {
                                info.Version = version;
                                info.RebuildRecommended = count != MessagesOf(connection, name).Count;
                            }
                            else
                                info.RebuildRequired = true;
                        }
                        list.Add(info);
                    }
                }
            }
            return list.ToArray();
        }

        public void IndexRebuild(Guid terminalID, string folderFullName, int fileGroupID)
        {
            RequireAccess(folderFullName);
            try
            {
                SortedDictionary<string, List<long>> words = new SortedDictionary<string, List<long>>(StringComparer.Ordinal);
                long folderID;
                List<long> ids;
                using (FbConnection connection = Database.OpenMaster())
                {
                    folderID = FolderID(connection, folderFullName) ?? throw new ServerException("The folder '" + folderFullName + "' does not exist.");
                    ids = MessagesOf(connection, folderFullName);
                }
                host.Terminals.Post(terminalID, new TerminalMessage("Indexing " + ids.Count + " messages of " + folderFullName));
                HashSet<long> wanted = new HashSet<long>(ids);
                using (FbConnection messages = Database.OpenFileGroup())
                using (FbCommand command = Database.CreateCommand(messages, "SELECT ID, SUBJECT, SENDER FROM MESSAGES"))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        long id = reader.GetInt64(0);
                        if (!wanted.Contains(id))
                            continue;
                        foreach (string word in IndexedWords(reader.IsDBNull(1) ? null : reader.GetString(1), reader.IsDBNull(2) ? null : reader.GetString(2)))
                        {
                            List<long> holders;
                            if (!words.TryGetValue(word, out holders))
                                words[word] = holders = new List<long>();
                            holders.Add(id);
                        }
                    }
                }
                WriteIndex(IndexFileName(folderID), ids.Count, words);
                host.Terminals.Post(terminalID, new TerminalMessage(words.Count + " words indexed"));
            }
            finally
            {
                host.Terminals.Post(terminalID, new TerminalCompletedMessage());
            }
        }

        public void StoreRepairDatabase(Guid terminalID, int fileGroupID)
        {
            try
            {
                // The services API wants a password, which the embedded engine does not check.
                FbConnectionStringBuilder connectionString = new FbConnectionStringBuilder(RalviRioDatabase.ConnectionString(Path.Combine(Database.FullPath, RalviRioDatabase.FileGroupFileName))) { Password = "embedded" };
                FbValidation validation = new FbValidation(connectionString.ToString());
                validation.Options = FbValidationFlags.MendDatabase | FbValidationFlags.Full;
                validation.ServiceOutput += (sender, e) => host.Terminals.Post(terminalID, new TerminalMessage(e.Message));
                validation.Execute();
                host.Terminals.Post(terminalID, new TerminalMessage("The file group database has been validated."));
            }
            finally
            {
                host.Terminals.Post(terminalID, new TerminalCompletedMessage());
            }
        }

        public void StoreRecreateRecoveryRecord(Guid terminalID, int fileGroupID)
        {
            try
            {
                List<string> lines = new List<string>();
                using (FbConnection connection = Database.OpenMaster())
                {
                    foreach (long id in FoldersHoldingMessages())
                    {
                        string name = Database.Scalar(connection, "SELECT FULLNAME FROM FOLDERS WHERE ID = @p0", id) as string;
                        if (name == null)
                            continue;
                        host.Terminals.Post(terminalID, new TerminalMessage(name));
                        lines.Add(id + "\t" + name);
                    }
                }
                File.WriteAllLines(Path.Combine(Database.FullPath, RecoveryRecordFileName), lines, Encoding.UTF8);
            }
            finally
            {
                host.Terminals.Post(terminalID, new TerminalCompletedMessage());
            }
        }

        public void StoreRecoverHome(Guid terminalID, byte[] masterKeyPassword)
        {
            try
            {
                string keyFileName = Path.Combine(Database.FullPath, RalviRioDatabase.DatabaseKeyFileName);
                if (File.Exists(keyFileName))
                {
                    KeyFile keyFile = KeyFile.FromKeyFile(keyFileName);
                    if (masterKeyPassword != null)
                        keyFile.SetPassword(Encoding.UTF8.GetString(masterKeyPassword));
                    if (!keyFile.CanDecryptEncryptionKey(null))
                        throw new ServerException("The password does not open the archive's key.");
                }
                Dictionary<long, string> record = new Dictionary<long, string>();
                string recordFileName = Path.Combine(Database.FullPath, RecoveryRecordFileName);
                if (File.Exists(recordFileName))
                {
                    foreach (string line in File.ReadAllLines(recordFileName, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                            record[long.Parse(line.Substring(0, tab))] = line.Substring(tab + 1);
                    }
                }
                using (FbConnection connection = Database.OpenMaster())
                using (FbConnection messages = Database.OpenFileGroup())
                {
                    foreach (long id in FoldersHoldingMessages())
                    {
                        if (Database.Scalar(connection, "SELECT ID FROM FOLDERS WHERE ID = @p0", id) != null)
                            continue;
                        string name;
                        if (!record.TryGetValue(id, out name) || FolderID(connection, name) != null)
                            name = UserName.ToLowerInvariant() + "/Recovered/" + id;
                        host.Terminals.Post(terminalID, new TerminalMessage(name));
                        string[] parts = name.Split('/');
                        for (int i = 1; i < parts.Length; i++)
                        {
                            string parent = string.Join("/", parts, 0, i);
                            if (FolderID(connection, parent) == null)
                                Database.Execute(connection, "INSERT INTO FOLDERS (FULLNAME) VALUES (@p0)", parent);
                        }
                        Database.Execute(connection, "INSERT INTO FOLDERS (FULLNAME) VALUES (@p0)", name);
                        Database.Execute(messages, "UPDATE MESSAGES SET FOLDERID = @p0 WHERE FOLDERID = @p1", (long)FolderID(connection, name), id);
                    }
                }
            }
            finally
            {
                host.Terminals.Post(terminalID, new TerminalCompletedMessage());
            }
        }

        public bool? UpdateCheckGetEnabled()
        {
            string value = StoreGetGlobalProperty("updatecheck.enabled");
            return value == null ? (bool?)null : value == "1";
        }

        public void UpdateCheckSetEnabled(bool enabled)
        {
            StoreSetGlobalProperty("updatecheck.enabled", enabled ? "1" : "0", null);
        }

        /// <summary>
        /// The stand-in knows no update server, so it asks none and reports no update.
        /// </summary>
        public bool ServerCheckForUpdates()
        {
            Console.Error.WriteLine("Update check: the archive server stand-in has no update server to ask; no update is reported.");
            return false;
        }

        public bool TelemetryGetEnabled()
        {
            return StoreGetGlobalProperty("telemetry.enabled") == "1";
        }

        public void TelemetrySetEnabled(bool enabled)
        {
            StoreSetGlobalProperty("telemetry.enabled", enabled ? "1" : "0", null);
        }

        private string IndexFileName(long folderID)
        {
            return Path.Combine(Database.FullPath, "Index" + folderID + ".dat");
        }

        /// <summary>
        /// The words of a message's subject and sender as they are stored.
        /// </summary>
        private static IEnumerable<string> IndexedWords(string subject, string sender)
        {
            return Regex.Split((subject + " " + sender).ToLowerInvariant(), @"\W+").Where(w => w.Length > 1).Distinct();
        }

        /// <summary>
        /// Reads the first line of an index file: its version and message count.
        /// </summary>
        private static bool TryReadIndexHeader(string line, out int version, out int count)
        {
            string[] header = (line ?? "").Split('\t');
            count = 0;
            version = 0;
            return header.Length == 3 && header[0] == "RalviRioIndex" && int.TryParse(header[1], out version) && int.TryParse(header[2], out count);
        }

        private static void WriteIndex(string fileName, int count, SortedDictionary<string, List<long>> words)
        {
            List<string> lines = new List<string> { "RalviRioIndex\t" + IndexVersion + "\t" + count };
            lines.AddRange(words.Where(w => w.Value.Count > 0).Select(w => w.Key + "\t" + string.Join(" ", w.Value)));
            File.WriteAllLines(fileName, lines, Encoding.UTF8);
        }

        /// <summary>
        /// Keeps the index of the archive that holds the folder current as the message (its
        /// subject and sender as stored) goes into the folder (add) or out of it. An archive
        /// without an index, or with one of another version, is left for its rebuild.
        /// </summary>
        private void IndexUpdate(string folderFullName, long messageID, string subject, string sender, bool add)
        {
            string fileName;
            using (FbConnection connection = Database.OpenMaster())
                fileName = IndexFileName((long)FolderID(connection, ArchiveOf(folderFullName)));
            string[] lines = File.Exists(fileName) ? File.ReadAllLines(fileName, Encoding.UTF8) : new string[0];
            int version, count;
            if (!TryReadIndexHeader(lines.FirstOrDefault(), out version, out count) || version != IndexVersion)
                return;
            SortedDictionary<string, List<long>> words = new SortedDictionary<string, List<long>>(StringComparer.Ordinal);
            foreach (string[] line in lines.Skip(1).Select(l => l.Split('\t')))
                words[line[0]] = line[1].Split(' ').Select(long.Parse).ToList();
            foreach (string word in IndexedWords(subject, sender))
            {
                List<long> holders;
                if (!words.TryGetValue(word, out holders))
                    words[word] = holders = new List<long>();
                holders.Remove(messageID);
                if (add)
                    holders.Add(messageID);
            }
            WriteIndex(fileName, count + (add ? 1 : -1), words);
        }

        /// <summary>
        /// The IDs of the messages in the folder and its subfolders.
        /// </summary>
        private List<long> MessagesOf(FbConnection connection, string folderFullName)
        {
            HashSet<long> folders = new HashSet<long>(SubtreeOf(connection, null, folderFullName).Select(n => (long)FolderID(connection, n)));
            List<long> ids = new List<long>();
            using (FbConnection messages = Database.OpenFileGroup())
            using (FbCommand command = Database.CreateCommand(messages, "SELECT ID, FOLDERID FROM MESSAGES"))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (folders.Contains(reader.GetInt64(1)))
                        ids.Add(reader.GetInt64(0));
                }
            }
            return ids;
        }

        private List<long> FoldersHoldingMessages()
        {
            List<long> ids = new List<long>();
            using (FbConnection messages = Database.OpenFileGroup())
            using (FbCommand command = Database.CreateCommand(messages, "SELECT DISTINCT FOLDERID FROM MESSAGES"))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    ids.Add(reader.GetInt64(0));
            }
            return ids;
        }
    }
}
