using System;
using RalviRio.Common.Types;

internal sealed class HomeEditionHost : ProductHostBase
{
    #region IProduct implementation

    /// <summary>
    /// Gets the product type.
    /// </summary>
    public ProductType ProductType
    {
        get
        {
            return ProductType.Home;
        }
    }
    /// <summary>
    /// None used in RalviRio Home.
    /// </summary>
    public String CloudInstanceID
    {
        get
        {
            // Returns null rather than an empty string, so callers must handle null.
            return null;
        }
    }

    /// <summary>
    /// None used in RalviRio Home.
    /// </summary>
    public String SoftwareProvidedBy
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Reloads the web client file system data.
    /// </summary>
    /// <param name="newFileSystemData">The new file system data.</param>
    public void ReloadWebClientFileSystem( Byte[] newFileSystemData )
    {
        // Always throws, so callers must check ProductType before asking this host to reload web
        // client data.
        throw new InvalidOperationException("Method not supported in RalviRio Home.");
    }

    /// <summary>
    /// Always throws; this edition reports no web client version.
    /// </summary>
    public String GetWebClientVersion()
    {
        throw new InvalidOperationException("Method not supported in RalviRio Home.");

    }
    #endregion
}
