/*
 * Acts as the Home edition web client host: it reports ProductType.Home, gives null for cloud and
 * provider details, and refuses each web client maintenance call.
 */
using System;
using RalviRio.Common.Types;

internal sealed class HomeEditionHost : WebClientHostBase
{
	public ProductType ProductType =>
		ProductType.Home;

	public string CloudInstanceID => null;

	public string CloudInstanceURLAlias => null;

	public string SoftwareProvidedBy => null;

	/// <summary>
	/// Throws before reading newFileSystemData, so even a null argument gives
	/// InvalidOperationException.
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
