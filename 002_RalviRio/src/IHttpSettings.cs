/// <summary>
/// Connection settings that add a mailbox name used over HTTP.
/// </summary>
internal interface IHttpSettings : IConnectionSettings
{
    string HttpMailbox { get; }
}
