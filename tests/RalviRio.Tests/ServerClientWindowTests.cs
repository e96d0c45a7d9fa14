/*
 * Drives the client's Windows Forms GUI end to end. RunGui starts Program2.Main with gui arguments
 * on an STA thread and works from Application.Idle: it closes or answers dialogs, reads the main
 * window's top tree nodes, runs an optional action and closes the window so Main returns. Dialog
 * type names seen are gathered in a list kept by the instance. RunGuiWith returns that list to
 * other test classes such as ArchiveRootRenameTests, which builds its own instance around the
 * shared fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RalviRio.Client;
using RalviRio.Controls;
using Xunit;

public class ServerClientWindowTests : IClassFixture<ArchiveServerFixture>
{
    private readonly ArchiveServerFixture archive;
    /// <summary>
    /// The list is cleared at the start of each RunGui and filled on the window thread; it is read
    /// only after that thread has been joined.
    /// </summary>
    private readonly List<string> dialogs = new List<string>();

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
        return RunGui(user, password, null, out exitCode);
    }

    /// <summary>
    /// With an action, it runs once the tree is read, on the window's thread, before the window
    /// is closed; dialogs it opens are handed to answer once, and closed where it returns false.
    /// </summary>
    private string[] RunGui(string user, string password, Action<MainForm> action, out int exitCode, Func<Form, bool> answer = null)
    {
        // Idle fires again and again while a dialog stays open, so this set makes sure each dialog
        // is recorded and handled only once.
        HashSet<Form> answered = new HashSet<Form>();
        string[] nodes = null;
        int code = -1;
        dialogs.Clear();
        Exception error = null;
        Thread thread = new Thread(delegate ()
        {
            EventHandler onIdle = null;
            onIdle = delegate
            {
                MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                // Idle can fire before the main window is shown; until it is visible, nothing is
                // done.
                if (main == null || !main.Visible)
                    return;
                // The last visible form other than the main window is treated as the dialog on
                // top. While one is open, the tree is not read.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main && f.Visible);
                if (dialog != null)
                {
                    if (answered.Add(dialog))
                    {
                        dialogs.Add(dialog.GetType().Name);
                        // If answer returns true, the dialog is left open. Later Idle calls skip
                        // it but still return early while it is visible.
                        if (answer == null || !answer(dialog))
                            dialog.Close();
                    }
                    return;
                }
                // Nodes are read only once, which guards against Idle calls that arrive after
                // Close has been requested.
                if (nodes != null)
                    return;
                MSTreeView tree = Find<MSTreeView>(main);
                nodes = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                if (action != null)
                    action(main);
                // The handler is removed before Close, so it does not run again while the window
                // shuts down.
                Application.Idle -= onIdle;
                main.Close();
            };
            Application.Idle += onIdle;
            try
            {
                // Main runs the message loop on this thread and returns its exit code once the
                // window closes. An exception is captured here and asserted on the test thread.
                code = Program2.Main(new[] { "gui", "/s", archive.Server, "/u", user, "/p", password });
            }
            catch (Exception ex)
            {
                error = ex;
            }
        });
        // Windows Forms requires a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // If the window has not closed within 60 seconds, the test fails instead of hanging.
        Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The main window did not close.");
        Assert.Null(error);
        exitCode = code;
        return nodes;
    }

    public string[] RunGuiWith(string user, string password, Action<MainForm> action, out string[] dialogsShown, Func<Form, bool> answer = null)
    {
        string[] nodes = RunGui(user, password, action, out int exitCode, answer);
        Assert.Equal(0, exitCode);
        dialogsShown = dialogs.ToArray();
        return nodes;
    }

    internal static IEnumerable<T> FindAll<T>(Control parent) where T : Control
    {
        // The search is depth-first in pre-order: a matching control comes before its own
        // children. Find returns the first match in that order.
        foreach (Control child in parent.Controls)
        {
            if (child is T)
                yield return (T)child;
            foreach (T found in FindAll<T>(child))
                yield return found;
        }
    }

    internal static T Find<T>(Control parent) where T : Control
    {
        return FindAll<T>(parent).FirstOrDefault();
    }

    [Fact]
    public void LogsOnAndShowsTheArchiveTree()
    {
        archive.ChangeDefaultPassword();

        string[] nodes = RunGui("admin", ArchiveServerFixture.NewAdminPassword, out int exitCode);

        Assert.Equal(0, exitCode);
        // An administrator sees these seven top nodes, in this order.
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

public class ArchiveRootRenameTests : IClassFixture<ArchiveServerFixture>
{
    private readonly ArchiveServerFixture archive;

    public ArchiveRootRenameTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    [Fact]
    public void OnlyAnAdministratorRenamesAnArchiveRoot()
    {
        archive.CreateUser("noah", "noah-Password1", false);
        // A second instance shares the fixture; RunGuiWith is public so this class can use it.
        var window = new ServerClientWindowTests(archive);
        string[] folders = null;

        window.RunGuiWith("noah", "noah-Password1", main =>
        {
            TreeNode myArchive = ServerClientWindowTests.Find<MSTreeView>(main).Nodes.Cast<TreeNode>().Single(n => n.Text == "My archive");
            // The non-public DoMoveFolder is called through reflection with the "My archive" node
            // and true, logged on as noah, who is not an administrator.
            typeof(MainForm).GetMethod("DoMoveFolder", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { myArchive, true });
            // The root folders are read through the client session while the window is still open.
            folders = ClientSession.Current.Intf.FolderGetChildFolders(null, 1, true).ChildFolders.Select(f => f.Name).ToArray();
        }, out string[] dialogsShown);

        // The refusal is a message box; the rename prompt (InputBox) never opens.
        Assert.Equal(new[] { "noah" }, folders);
        Assert.Equal("MessageBoxForm", Assert.Single(dialogsShown));
    }
}
