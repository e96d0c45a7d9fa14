/// <summary>
/// A hosted page that the host sends notifications to, each with an argument.
/// </summary>
internal interface INotifiedPage : IHostedPage
{
    void Notify(PageNotification notificationType, object argument);
}
