using System.Windows.Forms;
using RalviRio.Client.ProfileWizards;

internal sealed class GatewayWizard : ProfileWizardBase
{
	private AbstractServerConnector _connector = new GatewayConnector();

	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		return GatewayProfileWizardDialog.ShowDialogEx(owner);
	}

	public override string GetImageKey()
	{
		return _connector.GetImageKey();
	}

	public override string GetDisplayName()
	{
		return SR.WizardGatewayMenuText(AppEnvironment.GetGatewayName());
	}
}
