/*
 * Checks for a newer release and, if the user agrees, downloads the installer into the temp
 * directory and sets the application to restart into it. Run first queries the update service
 * inside a progress dialog, then reads fixed keys from the returned property set. If no update is
 * flagged, it shows a message. If there is no download URL, it opens a web page instead. Otherwise
 * the user must confirm, and the file is streamed to disk in 64 KB chunks with a running KB count.
 * Only a completed download sets AppStartup's restart file and arguments and returns true;
 * GetWeltaRioUrl supplies the fallback page.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Net;
using System.IO;
using RalviRio.Common.Progress;
using RalviRio.Core;
using RalviRio.Client.Home;

/// <summary>
/// Contains function to perform an Auto Update of the RalviRio Home
/// </summary>
internal static class AutoUpdateChecker
{
	public static bool Run(IWin32Window owner)
	{
		PropertySet propset = null;

		// The check runs inside a threadsafe progress dialog; propset is assigned by the delegate
		// and read only after Show returns.
		ProgressDialog.Show(owner, SR.AutoUpdateCheck, ProgressDialogFlags.Threadsafe, delegate(ProgressDialogHandle dialog)
		{
			propset = UpdateCheckService.RalviRioUpdateCheck(null);
		});

		// Any value other than "1" means no update, including a missing key, which defaults to
		// "0".
		if (propset.Get("Update-Available", "0") != "1")
		{
			MessageDialogs.Information(owner, SR.AutoUpdateNotAvailable);
			return false;
		}

		string updateVersion = propset.Get("Update-Version", "unknown");
		string updateDownloadUrl = propset.Get("Update-Download-Url", null);
		// Without a file name from the service, one is built from the version: version "5.2" gives
		// "WeltaRioSetup-5.2.exe", and a missing version gives "WeltaRioSetup-unknown.exe".
		string updateFileName = propset.Get("Update-Download-FileName", string.Format("WeltaRioSetup-{0}.exe", updateVersion));
		string updateWebsiteUrl = propset.Get("Update-Website-Url", null);

		// Without a direct download URL the method only opens a browser and returns false, so no
		// restart is set up.
		if (updateDownloadUrl == null)
		{
			// No update available out-of-the-box, open website
			if (updateWebsiteUrl != null)
			{
				ShellHelper.OpenInWebBrowser(updateWebsiteUrl, false);
			}
			else
			{
				ShellHelper.OpenInWebBrowser(AutoUpdateChecker.GetWeltaRioUrl(), false);
			}

			return false;
		}

		if (!MessageDialogs.Confirm(owner, SR.AutoUpdateAvailable(AppEnvironment.GetFullAppName(false), updateVersion)))
		{
			return false;
		}

		// The file name comes from the service and is joined to the temp directory below; names
		// containing "..", a backslash or a slash are rejected before any file is created.
		if (updateFileName.Contains("..") || updateFileName.Contains("\\") || updateFileName.Contains("/"))
		{
			throw new Exception("Invalid file name.");
		}

		string updateDownloadLocalPath = Path.Combine(MSTemp.GetTempFileDirectory(), updateFileName);

		ProgressDialog.Show(owner, SR.AutoUpdateDownload, ProgressDialogFlags.Threadsafe, delegate(ProgressDialogHandle dialog)
		{
			WebClient wc = new WebClient();

			using (Stream istream = wc.OpenRead(updateDownloadUrl))
			{
				using (FileStream ostream = FileAccessUtil.OpenCreate(updateDownloadLocalPath))
				{
					// The cancel button appears only after both the remote stream and the local
					// file are open.
					dialog.ShowCancelButton();
					long length = 0;

					// Reads 64 KB at a time until Read returns 0.
					byte[] buffer = new byte[65536];

					int bytesRead = istream.Read(buffer, 0, buffer.Length);
					while (bytesRead > 0)
					{
						ostream.Write(buffer, 0, bytesRead);
						length += bytesRead;

						// Shows whole kilobytes grouped in the current culture, e.g. 1,572,864
						// bytes written gives "1,536 KB".
						long kb = length / 1024;
						dialog.SetStatusText(kb.ToString("#,##0", CultureInfo.CurrentCulture) + " KB");

						dialog.SafeToCancel();

						bytesRead = istream.Read(buffer, 0, buffer.Length);
					}
				}
			}
		});

		// These are set only after the download dialog has returned, so the restart targets the
		// fully written file.
		AppStartup.RestartFileName = updateDownloadLocalPath;
		AppStartup.RestartArguments = "run-by-software";
		if (PortableMode.IsPortable)
		{
			// In portable mode the base directory is appended as quoted Base64 of its UTF-8 bytes,
			// so spaces or quotes in the path cannot split the argument string.
			AppStartup.RestartArguments += " \"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(PortableMode.PortableBaseDirectory)) + "\"";
		}

		return true;
	}

	// Creates a URL pointing to the update download page
	public static string GetWeltaRioUrl()
	{
		// Builds the home-page link for the "updatecheck" target, tagged with the full application
		// name.
		return HomePageUrlBuilder.CreateHomePageGo("updatecheck", null).Product(AppEnvironment.GetFullAppName(true)).ToUrlString();
	}
}
