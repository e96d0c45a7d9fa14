/// <summary>
/// Notification kinds for a page: none, or a worker that has completed.
/// </summary>
internal enum PageNotification
{
    None,
    WorkerCompleted
}
