using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalviRio.Client;
using RalviRio.Controls;
using Xunit;

public class ServerClientWindowTests : IClassFixture<ArchiveServerFixture>
{
    private readonly ArchiveServerFixture archive;

    public ServerClientWindowTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    /// <summary>
    /// Runs "RalviRio.exe gui" on a window thread; once the main window is idle, its top tree
    /// nodes are read and the window is closed.
    /// </summary>
    private string[] RunGui(string user, string password, out int exitCode)
    {
        string[] nodes = null;
        int code = -1;
        Exception error = null;
        Thread thread = new Thread(delegate ()
        {
            EventHandler onIdle = null;
            onIdle = delegate
            {
                MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (main == null || !main.Visible)
                    return;
                Application.Idle -= onIdle;
                MSTreeView tree = Find<MSTreeView>(main);
                nodes = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                main.Close();
            };
            Application.Idle += onIdle;
            try
            {
                code = Program2.Main(new[] { "gui", "/s", archive.Server, "/u", user, "/p", password });
            }
            catch (Exception ex)
            {
                error = ex;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The main window did not close.");
        Assert.Null(error);
        exitCode = code;
        return nodes;
    }

    private static T Find<T>(Control parent) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            T found = child as T ?? Find<T>(child);
            if (found != null)
                return found;
        }
        return null;
    }

    [Fact]
    public void LogsOnAndShowsTheArchiveTree()
    {
        archive.ChangeDefaultPassword();

        string[] nodes = RunGui("admin", ArchiveServerFixture.NewAdminPassword, out int exitCode);

        Assert.Equal(0, exitCode);
        Assert.Equal(new[] { "Start page", "My archive", "Search", "Archive", "Export and backup", "Tasks", "Admin tools" }, nodes);
    }

    [Fact]
    public void AUserWhoIsNoAdministratorSeesNoAdminTools()
    {
        archive.CreateUser("mia", "mia-Password1", false);

        string[] nodes = RunGui("mia", "mia-Password1", out int exitCode);

        Assert.Equal(0, exitCode);
        Assert.Contains("My archive", nodes);
        Assert.DoesNotContain("Admin tools", nodes);
    }
}
