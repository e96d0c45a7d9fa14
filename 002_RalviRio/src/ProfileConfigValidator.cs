using System.Windows.Forms;
using RalviRio.Client.ProfileWizards;

internal sealed class ProfileConfigValidator
{
	/// <summary>
	/// For Exchange Archiving: Show Page Host to Add User Account. Returns false if the user cancelled the entire
	/// operation.
	/// </summary>
	public static bool CheckConfig(IWin32Window owner, string option)
	{
		if (!UsersAndEmailAddressesConfigured())
		{
			// Inform the user that this won't work without e-mail address mappings
			if (!ConfirmationBox.ConfirmYesNo(owner, SR.ExchangeArchivingNeedsSmtpAddresses(option)))
			{
				return false;
			}

			// Open the GUI to configure user accounts and email address mappings
			RalviRio.Client.PageHostDialog.ShowDialog(owner, null, typeof(RalviRio.Client.AdminTools.PageDirectoryServices),
				RalviRio.Client.MasterTree.SR.NodeDirectoryServices, null);

			if (!UsersAndEmailAddressesConfigured())
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns true if email address mappings are present. Otherwise returns false
	/// </summary>
	private static bool UsersAndEmailAddressesConfigured()
	{
		return (ClientSession.Current.UserPrimarySmtpMappingDictBySmtpAddress().Count > 0);
	}
}
