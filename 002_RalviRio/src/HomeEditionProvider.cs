/*
 * Answers edition queries with fixed Home values: product type Home, null for the three cloud and
 * provider strings, and an InvalidOperationException for each web client or certificate operation.
 */
using System;

using RalviRio.Common.Types;

/// <summary>
/// Implements the edition services for the RalviRio Home product type.
/// </summary>
internal sealed class HomeEditionProvider : EditionServiceBase {

	public ProductType ProductType { get {
		return ProductType.Home;
	} }


	/// <summary>
	/// Callers get null, not an empty string, so they need a null check.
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


	public void ReloadWebClientFileSystem(byte[] newFileSystemData) {
		throw new InvalidOperationException("Method not supported in RalviRio Home.");
	}

	public string GetWebClientVersion() {
		throw new InvalidOperationException("Method not supported in RalviRio Home.");
	}

	public void UpdateCertificateThumbprint(string thumbprint) {
		throw new InvalidOperationException("Method not supported in RalviRio Home.");
	}


}
