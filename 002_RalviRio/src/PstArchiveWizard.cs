/*
 * Picks the profile for an Outlook PST wizard. Non-admins and the Home edition get an
 * OutlookImportProfile with OutlookProfile "\\" at once, and other users go through
 * OutlookPstProfileWizardDialog. showEditor is set to true before either choice.
 */
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Client.ProfileWizards;

internal sealed class PstArchiveWizard : ExportWizard
{
	public override ArchiveProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		if (!ClientSession.Current.UserInfo.IsAdmin || ProductInfo.ProductType == ProductType.Home)
		{
			return new RalviRio.Client.Profiles.OutlookImportProfile(new ProfileContext(ClientSession.Current)) { OutlookProfile = "\\" };
		}
		return OutlookPstProfileWizardDialog.ShowDialogEx(owner);
	}

	public override string GetImageKey()
	{
		return "Outlook";
	}

	public override string GetDisplayName()
	{
		return SR.WizardOutlookPSTFile;
	}

	private ConnectorInstance _connector = new EmailFilesConnector();
}
