using System;
using System.Windows.Forms;
using RalviRio.Common.Progress;
using RalviRio.Common.Interfaces;
using RalviRio.Client.ProfileWizards;

/// <summary>
/// Profile wizard for a single e-mail account
/// </summary>
internal sealed class EmailAccountWizard : ProfileWizardBase
{
	public override MailProfile Run(IWin32Window owner, out bool showEditor)
	{
		return Run(owner, null, out showEditor);
	}

	/// <summary>
	/// Auto-detection runs only for a non-empty address. Otherwise the account dialog starts
	/// without detected settings.
	/// </summary>
	public MailProfile Run(IWin32Window owner, string emailAddress, out bool showEditor)
	{
		showEditor = false; // all profile wizards which return not null show their own editor (see below)

		ThunderbirdServerConfig bestConfig = null;

		if (!string.IsNullOrEmpty(emailAddress))
		{
			try
			{
				// Detect server settings via Thunderbird auto configuration
				ProgressDialog.Show(owner, SR.EmailAccountDetecting, ProgressDialogFlags.Threadsafe | ProgressDialogFlags.FakeCancellable, delegate(ProgressDialogHandle idialog)
				{
					bestConfig = ServerContext.Current.Intf.ProfileThunderbirdAutoConfig(emailAddress);
				});
			}
			catch (ServerCancelledException)
			{
				return null;
			}
		}

		if (bestConfig != null)
		{
			// Google and Outlook.com hosts get an OAuth profile returned directly, with showEditor
			// left false.
			if (Google.IsGoogleServer(bestConfig.HostName))
			{
				// GMail

				ProfileGoogleMail config = new ProfileGoogleMail(new ProfileContext(ServerContext.Current), OAuthAppType.OAuthInstalledApp);

				string passkey = RalviRio.Client.Profiles.GoogleMailConsentDialog.AuthorizeGoogleMailAccess(owner, emailAddress);
				if (passkey == null)
				{
					// Cancelled by user
					return null;
				}

				config.Name = emailAddress;
				config.EmailAddress = emailAddress;
				// The OAuth passkey is stored in the Password field.
				config.Password = passkey;

				return config;
			}
			else if (OutlookDotCom.IsOutlookComServer(bestConfig.HostName))
			{
				// OUTLOOK.COM

				ProfileOutlookDotCom config = new ProfileOutlookDotCom(new ProfileContext(ServerContext.Current));

				// Authenticate the user and get the passkey(refresh token)
				string passkey =
					System.Threading.Tasks.Task.Run(
						async () =>
						{
							// The async authorisation runs via Task.Run, and this thread blocks on
							// Result until it finishes.
							return await OutlookDotCom.AuthorizeOutlookComAccess(null, emailAddress);
						}).Result;

				if (passkey == null)
				{
					// Cancelled by user
					return null;
				}

				config.Name = emailAddress;
				config.EmailAddress = emailAddress;
				config.Password = passkey;

				return config;
			}
		}

		// Let the E-mail Account wizard continue / do its own stuff
		return EmailAccountProfileWizardDialog.ShowDialog_(owner, bestConfig, emailAddress, out showEditor);
	}

	public override string GetImageKey()
	{
		return _connector.GetImageKey();
	}

	public override string GetDisplayName()
	{
		return "E-mail Account";
	}

	private AbstractServerConnector _connector = new EmailAccountConnector();
}
