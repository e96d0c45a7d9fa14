/*
 * Read-only licence details such as the product type and cloud instance, plus a call to record a
 * new certificate thumbprint.
 */
using RalviRio.Common.Types;

internal interface ILicensingInfo
{
    ProductType ProductType { get; }

    string CloudInstanceID { get; }

    string CloudInstanceURLAlias { get; }

    string SoftwareProvidedBy { get; }

    void UpdateCertificateThumbprint(string thumbprint);
}
