using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using RalviRio;
using RalviRio.Client;
using RalviRio.Common.Types;
using RalviRio.Controls;
using RalviRio.Home;
using Xunit;

public class HomeEditionTests : IDisposable
{
    private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "ralvirio-home-" + Guid.NewGuid().ToString("N"));
    private readonly string registeredBefore;

    public HomeEditionTests()
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\zaldatix\\RalviRio Home"))
            registeredBefore = key == null ? null : key.GetValue("Data Directory") as string;
    }

    public void Dispose()
    {
        if (registeredBefore != null)
            HomeApplication.WriteDataDirectoryToRegistry(registeredBefore);
        else
            Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\zaldatix\\RalviRio Home", false);
        Directory.Delete(dataDirectory, true);
    }

    [Fact]
    public void OpensTheRegisteredArchiveInProcessWithTheHomeTree()
    {
        RalviRioDatabase.Create(dataDirectory, ProductType.Home, Environment.UserName, null);
        HomeApplication.WriteDataDirectoryToRegistry(dataDirectory);
        string[] nodes = null;
        int exitCode = -1;
        Thread thread = new Thread(delegate ()
        {
            // The first-run dialog is answered; once the window has shown and nothing else is
            // open for two seconds, the tree is read and the window closed.
            EventHandler onIdle = null;
            System.Windows.Forms.Timer settle = new System.Windows.Forms.Timer { Interval = 2000 };
            settle.Tick += delegate
            {
                MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (main == null || Application.OpenForms.Count > 1)
                    return;
                settle.Stop();
                Application.Idle -= onIdle;
                nodes = FindTree(main).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                main.Close();
            };
            onIdle = delegate
            {
                Form firstRun = Application.OpenForms.OfType<HomeFirstRunConfigDialog>().FirstOrDefault();
                if (firstRun != null)
                    firstRun.DialogResult = DialogResult.OK;
                else if (!settle.Enabled && Application.OpenForms.OfType<MainForm>().Any(f => f.Visible))
                    settle.Start();
            };
            Application.Idle += onIdle;
            exitCode = RalviRio.Home.Program.Main(new string[0]);
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The main window did not close.");

        Assert.Equal(0, exitCode);
        Assert.Contains("My archive", nodes);
        Assert.Contains("General", nodes);
        Assert.DoesNotContain("Admin tools", nodes);
    }

    private static MSTreeView FindTree(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            MSTreeView found = child as MSTreeView ?? FindTree(child);
            if (found != null)
                return found;
        }
        return null;
    }
}
