/// <summary>
/// Reports fixed details for the Home product type; the cloud instance ID, URL alias and provider
/// text are all null.
/// </summary>
internal sealed class HomeProductInfo : ProductInfoProvider
{
  public RalviRio.Common.Types.ProductType ProductType
  {
    get
    {
      return RalviRio.Common.Types.ProductType.Home;
    }
  }
  public string CloudInstanceID
  {
    get
    {
      return null;
    }
  }
  public string CloudInstanceURLAlias
  {
    get
    {
      return null;
    }
  }
  public string SoftwareProvidedBy
  {
    get
    {
      return null;
    }
  }
  public void UpdateCertificateThumbprint(string thumbprint)
  {
    // Thumbprint updates are not supported here, so every call throws.
    throw new System.InvalidOperationException("Method not supported in RalviRio Home.");
  }
}
