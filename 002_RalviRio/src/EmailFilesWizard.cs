/*
 * Starts an e-mail files profile. Non-admins and the Home edition get a new
 * FileSystemImportProfile at once, while admins go through a dialog. The editor is shown
 * afterwards in both cases.
 */
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Client.ProfileWizards;

internal sealed class EmailFilesWizard : ExportWizard
{
	public override ArchiveProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		if (!ClientSession.Current.UserInfo.IsAdmin || ProductInfo.ProductType == ProductType.Home)
		{
			return new RalviRio.Client.Profiles.FileSystemImportProfile(new ProfileContext(ClientSession.Current));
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

	private ConnectorInstance _connector = new EmailFilesConnector();
}
