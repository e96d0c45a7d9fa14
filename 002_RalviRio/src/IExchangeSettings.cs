/// <summary>
/// HTTP settings extended for Exchange: EWS authentication, autodiscover V2 options and domain,
/// public folder and archive mailbox switches, and Microsoft 365 targeting.
/// </summary>
internal interface IExchangeSettings : IHttpSettings
{
    IEwsAuthentication EwsAuthentication { get; }

    bool UseExchangeAutodiscoverV2 { get; }

    string AutoDiscoverV2UrlTemplate { get; }


    string AutoDiscoverDomainName { get; }

    bool PublicFolders { get; }

    bool ArchiveMailbox { get; }

    bool IsMicrosoft365 { get; }

    string GetEmailAddressForAutoDiscover();
}
