/// <summary>
/// Names the mail provider behind a mailbox, with Generic as the zero default.
/// </summary>
internal enum MailProviderType
{
    Generic,
    Gmail,
    GoogleMailLegacy,
    OutlookCom,
    M365
}
