/*
 * Describes the Home edition host: it reports ProductType.Home, returns null for the cloud
 * instance and provider strings, and throws InvalidOperationException from the web client and
 * certificate operations.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using RalviRio.Common.Types;

internal sealed class HomeEditionHost : ProductHostBase
{
	public ProductType ProductType
	{
		get
		{
			return ProductType.Home;
		}
	}

	/// <summary>
	/// Callers get null here, not an empty string, so they must check before using it.
	/// </summary>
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

	/// <summary>
	/// Throws on every call, whatever data is passed, null included.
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
