/// <summary>
/// Selects whether work archives messages or exports them, with Archive as zero.
/// </summary>
internal enum WorkMode
{
    Archive,
    Export
}
