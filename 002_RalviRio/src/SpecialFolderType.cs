/// <summary>
/// Identifies well-known mail folders such as the inbox or junk mail, with msfNone, at zero,
/// marking no special role.
/// </summary>
internal enum SpecialFolderType
{
    msfNone,
    msfInbox,
    msfWastebasket,
    msfOutbox,
    msfSentMail,
    msfDrafts,
    msfAppointment,
    msfContact,
    msfJournal,
    msfNote,
    msfTask,
    msfConflicts,
    msfSyncIssues,
    msfLocalFailures,
    msfServerFailures,
    msfJunkEmail,
    msfRSSFeeds
}
