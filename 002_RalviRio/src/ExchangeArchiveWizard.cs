using System.Windows.Forms;

/// <summary>
/// Profile wizard for a server connector that requires configured e-mail address mappings
/// </summary>
internal sealed class ExchangeArchiveWizard : ExportWizard
{
	public override ArchiveProfile Run(IWin32Window owner, out bool showEditor)
	{
		if (!ProfileConfigValidator.CheckConfig(owner, GetDisplayName()))
		{
			showEditor = false;
			return null;
		}

		showEditor = true;
		return connector.CreateProfile(new ProfileContext(ClientSession.Current), 'I');
	}

	public override string GetDisplayName()
	{
		return connector.GetDisplayName();
	}

	public override string GetImageKey()
	{
		return connector.GetImageKey();
	}

	private readonly ConnectorInstance connector = new ConfiguredServerConnector();
}
