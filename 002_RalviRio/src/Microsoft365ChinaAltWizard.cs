/*
 * Creates a mail profile for the China cloud environment, using the Alt connector for the plain
 * path and Microsoft365ProfileWizardDialog for admins.
 */
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Client.ProfileWizards;

/// <summary>
/// Profile wizard for Microsoft 365 (China)
/// </summary>
internal sealed class Microsoft365ChinaAltWizard : ProfileWizardBase
{
	public override string GetDisplayName()
	{
		return CloudEnvironments.Microsoft365China.Name;
	}

	public override string GetImageKey()
	{
		return "Microsoft365";
	}

	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;

		// Non-admins, and any user on the Home product, get the connector's import profile without
		// a dialog; showEditor is true on both paths.
		if (!ServerContext.Current.UserInfo.IsAdmin || AppEnvironment.ProductType == ProductType.Home)
		{
			return connector.CreateImportProfile(new ProfileContext(ServerContext.Current));
		}

		return Microsoft365ProfileWizardDialog.ShowDialogChina(owner);
	}

	private readonly Microsoft365ChinaAltConnector connector = new Microsoft365ChinaAltConnector();
}
