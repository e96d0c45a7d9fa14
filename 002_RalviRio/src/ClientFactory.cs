/*
 * Supplies fixed product details for the Home edition: the product type is Home, the cloud
 * instance ID, URL alias and provider are null, and thumbprint updates are refused.
 */
using System;
using RalviRio.Common.Types;

internal sealed class ClientFactory : ProductInfoBase
{
    public ProductType ProductType
    {
        get
        {
            return ProductType.Home;
        }
    }

    public String CloudInstanceID
    {
        get
        {
            return null;
        }
    }

    public String CloudInstanceURLAlias
    {
        get
        {
            return null;
        }
    }

    public String SoftwareProvidedBy
    {
        get
        {
            return null;
        }
    }

    public void UpdateCertificateThumbprint(String thumbprint)
    {
        // Throws for every thumbprint, including null.
        throw new InvalidOperationException("Method not supported in RalviRio Home.");
    }
}
