/*
 * Serves as the web client host for the Home product: it reports Home as its type, returns null
 * for the cloud instance ID and provider text, and throws on file-system reloads and version
 * queries.
 */
using RalviRio;
using RalviRio.Common.Types;
using System;

#pragma warning disable IDE0060 // Unused method parameters within this file are intentional, because the signatures must match the enterprise version.

internal sealed class HomeWebClientHost : IWebClientHost
{
    public ProductType ProductType
    {
        get { return ProductType.Home; }
    }

    public string CloudInstanceID
    {
        get { return null; }
    }

    public string SoftwareProvidedBy
    {
        get { return null; }
    }

    /// <summary>
    /// The data argument is ignored, and every call fails with InvalidOperationException.
    /// </summary>
    public void ReloadWebClientFileSystem(byte[] newFileSystemData)
    {
        throw new InvalidOperationException("Method not supported in RalviRio Home.");
    }

    public string GetWebClientVersion()
    {
        throw new InvalidOperationException("Method not supported in RalviRio Home.");
    }
}
