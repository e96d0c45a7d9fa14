/// <summary>
/// Outcome of processing a wizard page: finished, incomplete, or go on to the next page.
/// </summary>
internal enum PageResult
{
    Finished,
    Incomplete,
    GoNext
}
