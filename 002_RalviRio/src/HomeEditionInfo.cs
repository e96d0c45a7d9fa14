/// <summary>
/// Reports fixed licensing values for the Home product type, returns null for every cloud and
/// provider property, and rejects certificate thumbprint updates.
/// </summary>
internal sealed class HomeEditionInfo : ILicensingInfo
{
    public RalviRio.Common.Types.ProductType ProductType
    {
        get
        {
            return RalviRio.Common.Types.ProductType.Home;
        }
    }

    public string CloudInstanceID => null;

    public string CloudInstanceURLAlias => null;

    public string SoftwareProvidedBy => null;
    
    /// <summary>
    /// The thumbprint is never stored; any call throws InvalidOperationException.
    /// </summary>
    public void UpdateCertificateThumbprint(string thumbprint) =>
        throw new System.InvalidOperationException("Method not supported in RalviRio Home.");
}
