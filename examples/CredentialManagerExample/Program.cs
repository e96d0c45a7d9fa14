// Logs on to the archive server as the RalviRio client does, opens the credential manager on the
// Microsoft 365 credentials (as a connector's settings would, to pick one), then the MDaemon
// archiving dialog, and prints what each returned.
//   mono CredentialManagerExample.exe SERVER USER PASSWORD
using System;
using System.Windows.Forms;
using RalviRio.Client.CredentialManager;
using RalviRio.Client.ProfileWizards;
using RalviRio.Common.Types;

internal static class Program
{
    [STAThread]
    private static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("Usage: CredentialManagerExample.exe SERVER USER PASSWORD");
            return 1;
        }
        Application.EnableVisualStyles();
        using (ServerConnection session = new ServerConnection(args[0], args[1], args[2], false, null, null))
        {
            session.AuthenticateAndInitialize();
            ProductInfo.ProductType = session.ServerEnvironmentInfo.ProductType;
            ClientSession.Current = session;

            long? credentialId = CredentialManagerDialog.ShowDialog(null, null, CredentialType.Office365_Modern);
            Console.WriteLine("Credential: " + (credentialId.HasValue ? credentialId.Value.ToString() : "none"));

            ArchiveProfile profile = MDaemonProfileWizardDialog.ShowDialogEx(null);
            Console.WriteLine("Profile: " + (profile == null ? "none" : profile.GetType().Name));
        }
        return 0;
    }
}
