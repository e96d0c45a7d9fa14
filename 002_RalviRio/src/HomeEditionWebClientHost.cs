/*
 * Answers the WebClientHost members for the Home edition: it reports ProductType.Home, returns
 * null for the three cloud and provider strings, and throws InvalidOperationException from the
 * three web client methods.
 */
using System;
using RalviRio.Common.Types;

internal sealed class HomeEditionWebClientHost : WebClientHost
{
    public ProductType ProductType
    {
        get
        {
            return ProductType.Home;
        }
    }

    /// <summary>
    /// Callers reading these strings must allow for null.
    /// </summary>
    public string CloudInstanceID
    {
        get { return null; }
    }

    public string CloudInstanceURLAlias
    {
        get { return null; }
    }

    public string SoftwareProvidedBy
    {
        get { return null; }
    }

    /// <summary>
    /// The argument is never read; the call always throws.
    /// </summary>
    public void ReloadWebClientFileSystem(byte[] newFileSystemData)
    {
        throw new InvalidOperationException("Method not supported in RalviRio Home.");
    }

    public string GetWebClientVersion()
    {
        throw new InvalidOperationException("Method not supported in RalviRio Home.");
    }

    public void UpdateCertificateThumbprint(string thumbprint)
    {
        throw new InvalidOperationException("Method not supported in RalviRio Home.");
    }
}
