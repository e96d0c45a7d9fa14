/*
 * Reports a fixed Home product type with no cloud instance ID or provider text, and rejects
 * file-system reloads and version queries with InvalidOperationException.
 */
using System;
using RalviRio.Common.Types;

internal sealed class HomeEditionWebClientHost : WebClientHostBase
{
	public ProductType ProductType
	{
		get { return ProductType.Home; }
	}

	/// <summary>
	/// Null, not an empty string, so callers must check for null before using it.
	/// </summary>
	public string CloudInstanceID
	{
		get { return null; }
	}

	public string SoftwareProvidedBy
	{
		get { return null; }
	}

	public void ReloadWebClientFileSystem( byte[] newFileSystemData )
	{
		throw new InvalidOperationException( "Method not supported in RalviRio Home." );
	}

	public string GetWebClientVersion()
	{
		throw new InvalidOperationException( "Method not supported in RalviRio Home." );
	}
}
