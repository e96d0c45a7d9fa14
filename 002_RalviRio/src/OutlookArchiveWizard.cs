/*
 * Offers Microsoft Outlook among the export wizards. It hands the profile editor a new Outlook
 * import profile in the current client session, and takes its display name from the Outlook
 * connector.
 */
using System.Windows.Forms;

/// <summary>
/// Profile Wizard for Microsoft Outlook
/// </summary>
internal sealed class OutlookArchiveWizard : ExportWizard
{
	public override ArchiveProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		return new RalviRio.Client.Profiles.OutlookImportProfile(new ProfileContext(ClientSession.Current));
	}

	public override string GetImageKey()
	{
		return "Outlook";
	}

	public override string GetDisplayName()
	{
		return _connector.GetDisplayName();
	}

	private ConnectorInstance _connector = new OutlookConnector();
}
