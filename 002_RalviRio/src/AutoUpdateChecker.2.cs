/*
 * Checks for an application update and, if one is offered and the user agrees, downloads the
 * installer to the temp directory and sets it to run on restart. The check and the download each
 * run as a delegate inside a progress dialog, writing into captured locals that the code after
 * each Show call reads. It returns true only after the restart file and arguments have been set.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using RalviRio.Client.Home;
using RalviRio.Core;
using RalviRio.Common.Progress;

static class AutoUpdateChecker
{
    public static bool Run(IWin32Window owner)
    {
        // Set by the check delegate and read only after that ProgressDialog.Show call returns.
        PropertySet propset = null;

        ProgressDialog.Show(owner, StringResources.AutoUpdateCheck, ProgressWorkerType.Threadsafe, delegate(IProgressDialog dialog)
        {
            propset = UpdateService.RalviRioUpdateCheck(null);
        });

        // Any value other than "1", including a missing key, means no update.
        if (propset.Get("Update-Available", "0") != "1")
        {
            ConfirmationBox.Information(owner, StringResources.AutoUpdateNotAvailable);
            return false;
        }

        String version = propset.Get("Update-Version", "unknown");

        String updateDownloadUrl = propset.Get("Update-Download-Url", null);
        String updateDownloadFileName = propset.Get("Update-Download-FileName", String.Format("WeltaRioSetup-{0}.exe", version));

        String updateWebUrl = propset.Get("Update-Website-Url", null);
        // Without a direct download URL, the user is sent to the update web page or else the
        // home-page link, and no restart is set.
        if (updateDownloadUrl == null)
        {
            if (updateWebUrl != null)
            {
                ShellHelper.OpenInWebBrowser(updateWebUrl, false);
            }
            else
            {
                ShellHelper.OpenInWebBrowser(GetWeltaRioUrl(), false);
            }
            return false;
        }

        if (!ConfirmationBox.Confirm(owner, StringResources.AutoUpdateAvailable(ProductInfo.GetFullAppName(false), version)))
        {
            return false;
        }

        // The file name comes from the server response and is joined to the temp directory, so
        // names containing "..", "\" or "/" are rejected before anything is written.
        if ((updateDownloadFileName.Contains("..")) || (updateDownloadFileName.Contains("\\")) || (updateDownloadFileName.Contains("/")))
        {
            throw new Exception("Invalid file name.");
        }

        String updateDownloadLocalPath = Path.Combine(MSTemp.GetTempFileDirectory(), updateDownloadFileName);

        ProgressDialog.Show(owner, StringResources.AutoUpdateDownload, ProgressWorkerType.Threadsafe, delegate(IProgressDialog dialog)
        {
            WebClient c = new WebClient();

            using (Stream s = c.OpenRead(updateDownloadUrl))
            using (FileStream f = FileOpener.OpenCreate(updateDownloadLocalPath))
            {
                dialog.ShowCancelButton();

                long totalBytes = 0;
                var blocksize = 65536;
                byte[] buffer = new byte[blocksize];

                // Copies in 64 KB blocks and shows whole kilobytes so far, e.g. 200000 bytes gives
                // "195 KB".
                int read = s.Read(buffer, 0, blocksize);
                while (read > 0)
                {
                    f.Write(buffer, 0, read);
                    totalBytes += read;
                    var totalKB = totalBytes / 1024;
                    dialog.SetStatusText(totalKB.ToString("#,##0") + " KB");

                    dialog.SafeToCancel();

                    read = s.Read(buffer, 0, blocksize);
                }
            }
        });

        GuiApp.RestartFileName = updateDownloadLocalPath;
        GuiApp.RestartArguments = "run-by-software";

        if (PortableMode.IsPortable)
        {
            // The portable base directory is passed as quoted Base64 of its UTF-8 bytes, which
            // contains no spaces or quotes.
            GuiApp.RestartArguments += " \"" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(PortableMode.PortableBaseDirectory)) + "\"";
        }

        return true;
    }

    public static String GetWeltaRioUrl()
    {
        return HomePageUrlBuilder.CreateHomePageGo("updatecheck", null).Product(ProductInfo.GetFullAppName(true)).ToUrlString();
    }
}
