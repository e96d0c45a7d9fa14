// Stand-in for the archive engine: archived messages in the MESSAGES table of the file group
// database (the archive's one message store, ID 1).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public const int MessageStoreID = 1;

        public MessageInfo MessageGetInfo(int messageStore, long messageID)
        {
            MessageInfo message = null;
            if (messageStore == MessageStoreID)
            {
                using (FbConnection connection = Database.OpenFileGroup())
                using (FbCommand command = Database.CreateCommand(connection, "SELECT " + MessageColumns + " FROM MESSAGES WHERE ID = @p0", messageID))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        message = ReadMessage(reader);
                        using (FbConnection master = Database.OpenMaster())
                            message.FolderFullName = Database.Scalar(master, "SELECT FULLNAME FROM FOLDERS WHERE ID = @p0", reader.GetInt64(1)) as string;
                    }
                }
            }
            if (message == null || message.FolderFullName == null)
                throw new ServerException("There is no message " + messageStore + ":" + messageID + ".");
            RequireAccess(message.FolderFullName);
            return message;
        }

        /// <summary>
        /// Stores the message in the folder, unless the folder holds it already (the same bytes):
        /// then the ID is the one it has there. A stored message goes into its archive's index.
        /// </summary>
        public long MessageStoreContent(string folderFullName, byte[] content)
        {
            long folderID = ExistingFolderID(folderFullName);
            MimePart message = new MimePart(content);
            string subject = Shortened(message["Subject"]), sender = Shortened(message["From"]);
            long id;
            using (FbConnection connection = Database.OpenFileGroup())
            {
                object existing = Database.Scalar(connection, "SELECT FIRST 1 ID FROM MESSAGES WHERE FOLDERID = @p0 AND CONTENT = @p1", folderID, content);
                if (existing != null)
                    return Convert.ToInt64(existing);
                id = Convert.ToInt64(Database.Scalar(connection, "INSERT INTO MESSAGES (FOLDERID, SUBJECT, SENDER, RECEIVED, CONTENT, ARCHIVED) VALUES (@p0, @p1, @p2, @p3, @p4, @p5) RETURNING ID",
                    folderID, subject, sender, message.Date, content, DateTime.UtcNow));
            }
            IndexUpdate(folderFullName, id, subject, sender, true);
            return id;
        }

        public MessageInfo[] MessageList(string folderFullName)
        {
            long folderID = ExistingFolderID(folderFullName);
            List<MessageInfo> list = new List<MessageInfo>();
            using (FbConnection connection = Database.OpenFileGroup())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT " + MessageColumns + " FROM MESSAGES WHERE FOLDERID = @p0 ORDER BY RECEIVED, ID", folderID))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    MessageInfo message = ReadMessage(reader);
                    message.FolderFullName = folderFullName;
                    list.Add(message);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// A message is found when every word of the query is in one of the fields that the
        /// criteria check (any message where there is no query) and its dates are within the
        /// ranges, the date range checking the Date header and the archive date range the time it
        /// was stored.
        /// </summary>
        public MessageInfo[] MessageSearch(MessageSearchCriteria criteria)
        {
            // A copy: in-process the caller's criteria keep their relative date ranges.
            criteria = MessageSearchCriteria.Deserialize(criteria.SerializeAsString());
            criteria.EvaluateDateRange(TimeZoneInfo.Local);
            criteria.EvaluateArchiveDateRange(TimeZoneInfo.Local);
            if (criteria.Folder != null)
            {
                // A user's archive is named by the user name in lower case (CreateUser); the quick
                // search gives it as the name the user has.
                string archive = ArchiveOf(criteria.Folder);
                criteria.Folder = archive.ToLowerInvariant() + criteria.Folder.Substring(archive.Length);
                ExistingFolderID(criteria.Folder);
            }
            Dictionary<long, string> folders = ReadableFolders();
            foreach (long id in folders.Keys.ToList())
            {
                if (criteria.Folder != null && folders[id] != criteria.Folder && !(criteria.FolderRecurse && folders[id].StartsWith(criteria.Folder + "/")))
                    folders.Remove(id);
            }
            string[] words = (criteria.Query ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            List<MessageInfo> list = new List<MessageInfo>();
            using (FbConnection connection = Database.OpenFileGroup())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT " + MessageColumns + ", ARCHIVED, CONTENT FROM MESSAGES ORDER BY RECEIVED, ID"))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    MessageInfo message = ReadMessage(reader);
                    DateTime? archived = reader.IsDBNull(6) ? (DateTime?)null : reader.GetDateTime(6);
                    if (!folders.TryGetValue(reader.GetInt64(1), out string folder) || !Within(message.Received, criteria.DateFrom, criteria.DateTo) || !Within(archived, criteria.ArchiveDateFrom, criteria.ArchiveDateTo))
                        continue;
                    string text = words.Length == 0 ? "" : SearchedText(new MimePart((byte[])reader.GetValue(7)), criteria);
                    if (words.All(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        message.FolderFullName = folder;
                        list.Add(message);
                    }
                }
            }
            return list.ToArray();
        }

        public void MessageMove(int messageStore, long[] messageIDs, string targetFolderFullName)
        {
            long folderID = ExistingFolderID(targetFolderFullName);
            List<MessageInfo> moved = messageIDs.Select(messageID => MessageGetInfo(messageStore, messageID)).ToList();
            using (FbConnection connection = Database.OpenFileGroup())
            using (FbTransaction transaction = connection.BeginTransaction())
            {
                foreach (long messageID in messageIDs)
                    Execute(connection, transaction, "UPDATE MESSAGES SET FOLDERID = @p0 WHERE ID = @p1", folderID, messageID);
                transaction.Commit();
            }
            // A message that stays within its archive stays in that archive's index.
            foreach (MessageInfo message in moved.Where(m => ArchiveOf(m.FolderFullName) != ArchiveOf(targetFolderFullName)))
            {
                IndexUpdate(message.FolderFullName, message.MessageID, message.Subject, message.Sender, false);
                IndexUpdate(targetFolderFullName, message.MessageID, message.Subject, message.Sender, true);
            }
        }

        public byte[] MessageGetContent(int messageStore, long messageID)
        {
            MessageGetInfo(messageStore, messageID);
            using (FbConnection connection = Database.OpenFileGroup())
                return Database.Scalar(connection, "SELECT CONTENT FROM MESSAGES WHERE ID = @p0", messageID) as byte[];
        }

        /// <summary>
        /// The columns that ReadMessage reads, the folder's ID second.
        /// </summary>
        private const string MessageColumns = "ID, FOLDERID, SUBJECT, SENDER, RECEIVED, OCTET_LENGTH(CONTENT)";

        private static MessageInfo ReadMessage(FbDataReader reader)
        {
            return new MessageInfo
            {
                MessageStore = MessageStoreID,
                MessageID = reader.GetInt64(0),
                Subject = reader.IsDBNull(2) ? null : reader.GetString(2),
                Sender = reader.IsDBNull(3) ? null : reader.GetString(3),
                Received = reader.IsDBNull(4) ? (DateTime?)null : reader.GetDateTime(4),
                Size = reader.IsDBNull(5) ? 0 : reader.GetInt64(5)
            };
        }

        /// <summary>
        /// The ID of a folder that the user may use.
        /// </summary>
        private long ExistingFolderID(string folderFullName)
        {
            RequireAccess(folderFullName);
            using (FbConnection connection = Database.OpenMaster())
                return FolderID(connection, folderFullName) ?? throw new ServerException("The folder '" + folderFullName + "' does not exist.");
        }

        /// <summary>
        /// Subject and sender as far as their columns hold them (four bytes a character at most).
        /// </summary>
        private static string Shortened(string value)
        {
            return value != null && value.Length > 250 ? value.Substring(0, 250) : value;
        }

        private static bool Within(DateTime? date, DateTime? from, DateTime? to)
        {
            return (from == null || (date != null && date >= from)) && (to == null || (date != null && date < to));
        }

        private static string SearchedText(MimePart message, MessageSearchCriteria criteria)
        {
            StringBuilder text = new StringBuilder();
            if (criteria.QuerySubject)
                text.AppendLine(message["Subject"]);
            if (criteria.QueryFromToCcBcc)
                text.AppendLine(message["From"]).AppendLine(message["To"]).AppendLine(message["Cc"]).AppendLine(message["Bcc"]);
            foreach (MimePart part in message.AllParts)
            {
                if (criteria.QueryAttachments && part.IsAttachment)
                    text.AppendLine(part.FileName);
                if (part.IsAttachment ? criteria.QueryAttachmentContents : criteria.QueryMessageBody)
                    text.AppendLine(part.Text);
            }
            return text.ToString();
        }
    }
}
