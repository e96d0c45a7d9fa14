/*
 * Creates a profile for this mail server type, either as a plain IMAP profile with the
 * server-specific subtype or through an admin dialog.
 */
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Client.ProfileWizards;

internal sealed class IceWarpWizard : ProfileWizardBase
{
	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		// Non-admins, and any user on the Home product, skip the dialog and receive an IMAP
		// profile marked with the subtype; the editor is shown either way.
		if (!ServerContext.Current.UserInfo.IsAdmin || AppEnvironment.ProductType == ProductType.Home)
		{
			return new ProfileImap4(new ProfileContext(ServerContext.Current)) { SubType = ProfileImap4.ProfileSubType.IceWarp };
		}
		return IceWarpProfileWizardDialog.ShowDialogEx(owner);
	}

	public override string GetImageKey()
	{
		return "IceWarp";
	}

	public override string GetDisplayName()
	{
		return "IceWarp Mail Server";
	}
}
