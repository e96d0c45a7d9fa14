using System;
using System.IO;
using System.Xml.Serialization;

namespace RalviRio.Common.Types
{
    /// <summary>
    /// What a search looks for. A saved search is stored as the string of SerializeAsString.
    /// A date range is either fixed (From/To, in UTC, To exclusive) or relative (the last N days
    /// up to today), which EvaluateDateRange and EvaluateArchiveDateRange turn into fixed dates.
    /// </summary>
    [Serializable]
    public sealed class MessageSearchCriteria
    {
        /// <summary>
        /// A criterion that can be given to the search page to start from.
        /// </summary>
        public enum Field
        {
            Folder
        }

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(MessageSearchCriteria));

        public string Query { get; set; }

        public bool QuerySubject { get; set; }

        public bool QueryMessageBody { get; set; }

        public bool QueryFromToCcBcc { get; set; }

        public bool QueryAttachments { get; set; }

        public bool QueryAttachmentContents { get; set; }

        /// <summary>
        /// The full name of the archive folder searched; null for all the user sees.
        /// </summary>
        public string Folder { get; set; }

        public bool FolderRecurse { get; set; }

        public DateTime? DateFrom { get; set; }

        public DateTime? DateTo { get; set; }

        public int? DateLastDays { get; set; }

        public DateTime? ArchiveDateFrom { get; set; }

        public DateTime? ArchiveDateTo { get; set; }

        public int? ArchiveDateLastDays { get; set; }

        public string SerializeAsString()
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        public static MessageSearchCriteria Deserialize(string serialized)
        {
            using (StringReader reader = new StringReader(serialized))
            {
                return (MessageSearchCriteria)serializer.Deserialize(reader);
            }
        }

        public void EvaluateDateRange(TimeZoneInfo timeZone)
        {
            DateTime? from = DateFrom, to = DateTo;
            int? lastDays = DateLastDays;
            Evaluate(timeZone, ref from, ref to, ref lastDays);
            DateFrom = from;
            DateTo = to;
            DateLastDays = lastDays;
        }

        public void EvaluateArchiveDateRange(TimeZoneInfo timeZone)
        {
            DateTime? from = ArchiveDateFrom, to = ArchiveDateTo;
            int? lastDays = ArchiveDateLastDays;
            Evaluate(timeZone, ref from, ref to, ref lastDays);
            ArchiveDateFrom = from;
            ArchiveDateTo = to;
            ArchiveDateLastDays = lastDays;
        }

        /// <summary>
        /// The last N days are today and the N - 1 days before it, from midnight in timeZone.
        /// </summary>
        private static void Evaluate(TimeZoneInfo timeZone, ref DateTime? from, ref DateTime? to, ref int? lastDays)
        {
            if (lastDays == null)
            {
                return;
            }
            DateTime today = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone).Date;
            from = TimeZoneInfo.ConvertTimeToUtc(today.AddDays(1 - lastDays.Value), timeZone);
            to = TimeZoneInfo.ConvertTimeToUtc(today.AddDays(1), timeZone);
            lastDays = null;
        }
    }
}
