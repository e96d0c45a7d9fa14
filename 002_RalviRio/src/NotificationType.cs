/// <summary>
/// Notifications sent to hosted components.
/// </summary>
internal enum NotificationType
{
    None,
    WorkerCompleted
}
