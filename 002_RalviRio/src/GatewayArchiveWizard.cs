/*
 * Offers the mail gateway among the export wizards. Its profile is built in the gateway wizard
 * dialog, and its image key comes from the gateway connector.
 */
using System.Windows.Forms;
using RalviRio.Client.ProfileWizards;

internal sealed class GatewayArchiveWizard : ExportWizard
{
	private ConnectorInstance _connector = new GatewayConnector();

	public override ArchiveProfile Run(IWin32Window owner, out bool showEditor)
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
		return SR.WizardGatewayMenuText(ProductInfo.GetGatewayName());
	}
}
