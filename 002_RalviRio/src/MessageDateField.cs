/// <summary>
/// Chooses between a message's own date and the date it was archived.
/// </summary>
internal enum MessageDateField
{
    Message,
    ArchiveDate
}
