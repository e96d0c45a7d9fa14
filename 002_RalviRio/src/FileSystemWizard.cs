using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Client.ProfileWizards;

internal sealed class FileSystemWizard : ProfileWizardBase
{
	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		if (!ServerContext.Current.UserInfo.IsAdmin || AppEnvironment.ProductType == ProductType.Home)
		{
			return new ProfileEmailFiles(new ProfileContext(ServerContext.Current));
		}

		return EmailFilesProfileWizardDialog.ShowDialogEx(owner);
	}

	public override string GetImageKey()
	{
		return "FileSystem";
	}

	public override string GetDisplayName()
	{
		return SR.WizardEmailFiles;
	}

	private AbstractServerConnector _connector = new EmailFilesConnector();
}
