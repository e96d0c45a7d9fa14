using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Client.ProfileWizards;

internal sealed class OutlookPstWizard : ProfileWizardBase
{
	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		if (!ServerContext.Current.UserInfo.IsAdmin || AppEnvironment.ProductType == ProductType.Home)
		{
			return new ProfileMicrosoftOutlook(new ProfileContext(ServerContext.Current)) { OutlookProfile = "\\" };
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

	private AbstractServerConnector _connector = new EmailFilesConnector();
}
