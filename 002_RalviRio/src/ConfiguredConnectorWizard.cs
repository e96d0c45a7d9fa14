using System.Windows.Forms;

/// <summary>
/// Profile wizard for a server connector that requires configured e-mail address mappings
/// </summary>
internal sealed class ConfiguredConnectorWizard : ProfileWizardBase
{
	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		if (!ExchangeArchivingConfigCheck.CheckConfig(owner, GetDisplayName()))
		{
			showEditor = false;
			return null;
		}

		showEditor = true;
		return connector.CreateProfile(new ProfileContext(ServerContext.Current), 'I');
	}

	public override string GetDisplayName()
	{
		return connector.GetDisplayName();
	}

	public override string GetImageKey()
	{
		return connector.GetImageKey();
	}

	private readonly AbstractServerConnector connector = new ConfiguredServerConnector();
}
