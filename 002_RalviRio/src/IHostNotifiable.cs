/// <summary>
/// Component that receives host notifications.
/// </summary>
internal interface IHostNotifiable : IHostedComponent
{
    void Notify(PageNotification notificationType, object argument);
}
