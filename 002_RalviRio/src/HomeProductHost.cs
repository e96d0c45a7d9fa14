using System;
using RalviRio.Common.Types;

/// <summary>
/// Home edition host for the shared service layer: reports ProductType.Home, has no cloud identity,
/// and refuses every web client and certificate operation.
/// </summary>
internal sealed class HomeProductHost : WebClientHostBase {

	#region Public Properties

	public ProductType ProductType {
		get { return ProductType.Home; }
	}

	/// <summary>
	/// Null, not empty, marks that this edition has no cloud instance, alias or provider.
	/// </summary>
	public string CloudInstanceID {
		get { return null; }
	}

	public string CloudInstanceURLAlias {
		get { return null; }
	}

	public string SoftwareProvidedBy {
		get { return null; }
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Not Supported in RalviRio Home
	/// </summary>
	public void ReloadWebClientFileSystem(byte[] newFileSystemData) {

		// Throws unconditionally, so callers must check ProductType before reaching web client
		// features.
		throw new InvalidOperationException("Method not supported in RalviRio Home.");
	}

	/// <summary>
	/// Not Supported in RalviRio Home
	/// </summary>
	public string GetWebClientVersion() {

		throw new InvalidOperationException("Method not supported in RalviRio Home.");
	}

	/// <summary>
	/// Not Supported in RalviRio Home
	/// </summary>
	public void UpdateCertificateThumbprint(string thumbprint) {

		throw new InvalidOperationException("Method not supported in RalviRio Home.");
	}

	#endregion
}
