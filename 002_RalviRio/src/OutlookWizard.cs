using System.Windows.Forms;

/// <summary>
/// Profile Wizard for Microsoft Outlook
/// </summary>
internal sealed class OutlookWizard : ProfileWizardBase
{
	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		showEditor = true;
		return new ProfileMicrosoftOutlook(new ProfileContext(ServerContext.Current));
	}

	public override string GetImageKey()
	{
		return "Outlook";
	}

	public override string GetDisplayName()
	{
		return _connector.GetDisplayName();
	}

	private AbstractServerConnector _connector = new OutlookConnector();
}
