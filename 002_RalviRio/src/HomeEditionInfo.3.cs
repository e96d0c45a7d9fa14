/// <summary>
/// Describes the Home product as a web client host: it always reports the Home product type and
/// null cloud and provider values, and throws InvalidOperationException from each web client
/// maintenance method.
/// </summary>
internal sealed class HomeEditionInfo : WebClientHostBase {
	public RalviRio.Common.Types.ProductType ProductType {
		get {
			return RalviRio.Common.Types.ProductType.Home;
		}
	}

	/// <summary>
	/// Callers must expect null here, since Home has no cloud instance.
	/// </summary>
	public string CloudInstanceID {
		get {
			return null;
		}
	}

	public string CloudInstanceURLAlias {
		get {
			return null;
		}
	}

	public string SoftwareProvidedBy {
		get {
			return null;
		}
	}

	/// <summary>
	/// Nothing is loaded; any call fails before newFileSystemData is used.
	/// </summary>
	public void ReloadWebClientFileSystem(byte[] newFileSystemData) {
		throw new System.InvalidOperationException("Method not supported in RalviRio Home.");
	}

	public string GetWebClientVersion() {
		throw new System.InvalidOperationException("Method not supported in RalviRio Home.");
	}

	public void UpdateCertificateThumbprint(string thumbprint) {
		throw new System.InvalidOperationException("Method not supported in RalviRio Home.");
	}
}
