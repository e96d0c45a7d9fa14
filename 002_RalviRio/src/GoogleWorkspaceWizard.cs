/*
 * Chooses how a Google Workspace mail profile is created: a plain profile, or an admin dialog.
 */
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Client.ProfileWizards;

/// <summary>
/// Profile Wizard for Google Workspace
/// </summary>
internal sealed class GoogleWorkspaceWizard : ProfileWizardBase
{
	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		// Non-admins, and any user on the Home product, get a new profile with showEditor true;
		// only admins on other products see the dialog.
		if (!ServerContext.Current.UserInfo.IsAdmin || AppEnvironment.ProductType == ProductType.Home)
		{
			return new ProfileGoogleMail(new ProfileContext(ServerContext.Current), OAuthAppType.OAuthInstalledApp);
		}

		return GoogleAppsProfileWizardDialog.ShowDialogEx(owner);
	}

	public override string GetImageKey()
	{
		return "GoogleMail";
	}

	public override string GetDisplayName()
	{
		return "Google Workspace";
	}

	private AbstractServerConnector _connector = new GoogleWorkspaceConnector();
}
