/// <summary>
/// Declares readable product details plus a method for updating a certificate thumbprint.
/// </summary>
internal interface ProductInfoBase
{
  RalviRio.Common.Types.ProductType ProductType { get; }
  string CloudInstanceID { get; }
  string CloudInstanceURLAlias { get; }
  string SoftwareProvidedBy { get; }
  void UpdateCertificateThumbprint(string thumbprint);
}
