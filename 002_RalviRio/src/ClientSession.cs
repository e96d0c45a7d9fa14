/*
 * Base for the client's archive session: subclasses supply the server interface, user name and
 * environment, and the base caches user info, global properties and the licence on their first
 * read. The licence cache can be reset with InvalidateLicenseCache, after which the next read asks
 * the server again.
 */
using RalviRio.Common;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

/// <summary>
/// The logged-on session with the archive: remote (ServerConnection) or in-process
/// (ClientInterface). Current is the one the client works with.
/// </summary>
internal abstract partial class ClientSession
{
    public static ClientSession Current;

    private GlobalProperties globalProperties;
    private UserInfo userInfo;
    private LicenseInfo validLicense;
    /// <summary>
    /// A separate flag is needed because null is a valid cached licence; testing validLicense for
    /// null would query the server on every read.
    /// </summary>
    private bool validLicenseRead;

    public abstract IServerInterface Intf { get; }

    public abstract string UserName { get; }

    public abstract ServerEnvironmentInfo ServerEnvironmentInfo { get; }

    public ProductType ProductType
    {
        get { return ServerEnvironmentInfo.ProductType; }
    }

    public UserInfo UserInfo
    {
        // Cached on first read; a null reply is not kept, so the next read asks the server again.
        get { return userInfo ?? (userInfo = Intf.SessionGetUserInfo()); }
    }

    public UserRights UserEffectiveRights
    {
        // An admin gets UserRights.All, whatever Rights the server stored for them.
        get { return UserInfo.IsAdmin ? UserRights.All : UserInfo.Rights; }
    }

    /// <summary>
    /// The archive's valid licence, or null; read once until InvalidateLicenseCache.
    /// </summary>
    public LicenseInfo ValidLicense
    {
        get
        {
            if (!validLicenseRead)
            {
                validLicense = Intf.LicenseGetInfo();
                validLicenseRead = true;
            }
            return validLicense;
        }
    }

    public void InvalidateLicenseCache()
    {
        validLicenseRead = false;
    }

    public string StoreGetGlobalProperty(string name)
    {
        return Intf.StoreGetGlobalProperty(name);
    }

    public void StoreSetGlobalProperty(string name, string value, string reserved)
    {
        Intf.StoreSetGlobalProperty(name, value, reserved);
    }

    public System.Collections.Generic.Dictionary<string, string> UserPrimarySmtpMappingDictBySmtpAddress()
    {
        return Intf.UserGetPrimarySmtpMappings();
    }

    public GlobalProperties GlobalProperties
    {
        get { return globalProperties ?? (globalProperties = new GlobalProperties(Intf)); }
    }
}
