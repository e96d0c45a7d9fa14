/// <summary>
/// Reports fixed product details for the Home product type: the cloud instance ID, URL alias and
/// software provider all come back as null, and certificate thumbprint updates are rejected.
/// </summary>
internal sealed class HomeEditionInfo : ProductInfoBase {
    public RalviRio.Common.Types.ProductType ProductType {
        get {
            return RalviRio.Common.Types.ProductType.Home;
        }
    }
    public string CloudInstanceID {
        get {
            return null;
        }
    }
    public string CloudInstanceURLAlias {
        get {
            return null;
        }
    }
    public string SoftwareProvidedBy {
        get {
            return null;
        }
    }
    /// <summary>
    /// Throws InvalidOperationException for every argument, so callers need to avoid this method
    /// when ProductType is Home.
    /// </summary>
    public void UpdateCertificateThumbprint(string thumbprint) {
        throw new System.InvalidOperationException("Method not supported in RalviRio Home.");
    }
}
