/*
 * Drives the Home edition end to end on a fresh archive that each test instance creates in a
 * temporary directory and registers as the current user's data directory. Dispose puts back the
 * earlier registration, or removes the key, and deletes the directory. RunHome calls
 * RalviRio.Home.Program.Main on an STA thread while a WinForms timer hands each form on top to the
 * test's answer or to AnswerAsTheUser, and records the forms' type names in shown. Helpers open
 * the archive directly through RalviRioDatabase to set up a state before a run (an older schema, a
 * nested layout, a lost folder) and to check the tables and files afterwards. Several tests
 * compare shown in order, so they depend on the sequence in which forms appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using RalviRio;
using RalviRio.Client;
using RalviRio.Client.AdminTools;
using RalviRio.Client.Home;
using RalviRio.Client.Profiles;
using RalviRio.Common.Progress;
using RalviRio.Common.Types;
using RalviRio.Controls;
using RalviRio.Home;
using Xunit;

public class HomeEditionTests : IDisposable
{
    private const string KeyPassword = "Archive-Password1";

    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own directory and archive.
    /// </summary>
    private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "ralvirio-home-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Archive folder names in these tests begin with this lowercased user name, as in userFolder +
    /// "/mail".
    /// </summary>
    private readonly string userFolder = Environment.UserName.ToLowerInvariant();
    private readonly string registeredBefore;
    private readonly List<string> shown = new List<string>();

    public HomeEditionTests()
    {
        // The earlier registration is remembered so that Dispose can restore it.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\zaldatix\\RalviRio Home"))
            registeredBefore = key == null ? null : key.GetValue("Data Directory") as string;
        RalviRioDatabase.Create(dataDirectory, ProductType.Home, Environment.UserName, null);
        HomeApplication.WriteDataDirectoryToRegistry(dataDirectory);
    }

    public void Dispose()
    {
        if (registeredBefore != null)
            HomeApplication.WriteDataDirectoryToRegistry(registeredBefore);
        else
            Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\zaldatix\\RalviRio Home", false);
        Directory.Delete(dataDirectory, true);
    }

    /// <summary>
    /// Runs RalviRioHome on a window thread. The form on top is handed to answer, and again once
    /// another form has had the top; where answer returns false the first-run dialog is confirmed,
    /// message boxes and the main window (after two seconds on top) are closed, and a progress
    /// dialog is closed once it may be. The type names of the forms handed on go to shown.
    /// </summary>
    private int RunHome(string[] args, Func<Form, bool> answer = null)
    {
        // Stays at -1 if Main threw.
        int exitCode = -1;
        Exception error = null;
        Thread thread = new Thread(delegate ()
        {
            HashSet<Form> seen = new HashSet<Form>();
            // The form whose answer is pending or was accepted; it is not handed on again until
            // another form has had the top.
            Form answered = null;
            int mainTicks = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top == null || top == answered)
                    return;
                // Counts consecutive ticks with the main window on top, and any other form resets
                // it. At 500 ms the fourth tick comes after two seconds, and only then is the
                // window handed on.
                mainTicks = top is MainForm ? mainTicks + 1 : 0;
                // Progress dialogs that close by themselves need no answer.
                if (top is MainForm && mainTicks < 4 || top is TerminalSimpleProgressDialog || top is HomeUpgradeProgressDialog)
                    return;
                // The set holds form instances, so a form handed on again after another had the
                // top is listed once.
                if (seen.Add(top))
                    shown.Add(top.GetType().Name);
                answered = top;
                // The answer runs from the message queue, so the dialogs it opens meet the timer.
                top.BeginInvoke((MethodInvoker)delegate
                {
                    // When neither answers, answered is cleared so the same form is tried again on
                    // the next tick, for example a TerminalProgressDialog until its button is
                    // enabled.
                    if (!(answer != null && answer(top)) && !AnswerAsTheUser(top))
                        answered = null;
                });
            };
            timer.Start();
            try
            {
                exitCode = RalviRio.Home.Program.Main(args);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            timer.Dispose();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(90)), "RalviRio Home did not end.");
        Assert.Null(error);
        // A normal start leaves its command server listening; an empty command ends it, as the
        // window it served is gone.
        try
        {
            // When no command server listens, for example after a maintenance start, Connect
            // throws the TimeoutException that is ignored below.
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", HomeApplication.GetPipeName(), PipeDirection.Out))
            {
                pipe.Connect(300);
                // Writes the Int32 zero, four bytes, as the empty command.
                new BinaryWriter(pipe).Write(0);
            }
            // Gives the command server time to end before the next test starts another instance.
            Thread.Sleep(500);
        }
        catch (TimeoutException)
        {
        }
        return exitCode;
    }

    private static bool AnswerAsTheUser(Form form)
    {
        if (form is HomeFirstRunConfigDialog)
            Click(form, "btnFinish");
        else if (form is TerminalProgressDialog || form is ConsoleOutputDialog)
        {
            // Find takes the dialog's button; while it is disabled the operation is still running,
            // so false leaves the dialog to be tried again.
            if (!ServerClientWindowTests.Find<Button>(form).Enabled)
                return false;
            form.Close();
        }
        else if (form is MainForm || form.GetType().Name == "MessageBoxForm")
            form.Close();
        else
            return false;
        return true;
    }

    private static void Click(Form form, string button)
    {
        ((Button)form.Controls.Find(button, true).Single()).PerformClick();
    }

    private static void Type(Form form, string textBox, string text)
    {
        form.Controls.Find(textBox, true).Single().Text = text;
    }

    private RalviRioDatabase OpenArchive()
    {
        // Opens the test's archive outside the application, for setting up a state before a run or
        // checking one after it.
        return RalviRioDatabase.Open(dataDirectory, ProductType.Home, null, null, null, null, null, false, false);
    }

    [Fact]
    public void OpensTheRegisteredArchiveInProcessWithTheHomeTree()
    {
        string[] nodes = null;

        int exitCode = RunHome(new string[0], form =>
        {
            if (form is MainForm)
                nodes = ServerClientWindowTests.Find<MSTreeView>(form).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
            return false;
        });

        Assert.Equal(0, exitCode);
        Assert.Contains("My archive", nodes);
        Assert.Contains("General", nodes);
        Assert.DoesNotContain("Admin tools", nodes);
        // The first start shows the first-run dialog before the main window.
        Assert.Equal(new[] { "HomeFirstRunConfigDialog", "MainForm" }, shown);

        // The first-run settings are kept; the dialog comes once per version.
        shown.Clear();
        // The second start skips the first-run dialog, because its settings were stored by the
        // first run.
        Assert.Equal(0, RunHome(new string[0]));
        Assert.Equal(new[] { "MainForm" }, shown);
        RalviRioDatabase database = OpenArchive();
        using (FbConnection master = database.OpenMaster())
            Assert.Equal("1", database.Scalar(master, "SELECT PROPVALUE FROM GLOBALPROPERTIES WHERE NAME = 'updatecheck.enabled'"));
    }

    [Fact]
    public void AnArchiveOfAnOlderSchemaIsUpgradedOnceTheUserAgrees()
    {
        RalviRioDatabase database = OpenArchive();
        using (FbConnection master = database.OpenMaster())
            database.Execute(master, "UPDATE GLOBALPROPERTIES SET PROPVALUE = '0' WHERE NAME = 'filegroup.schema'");
        using (FbConnection messages = database.OpenFileGroup())
        {
            database.Execute(messages, "DROP INDEX MESSAGES_FOLDER");
            database.Execute(messages, "ALTER TABLE MESSAGES DROP ARCHIVED");
        }

        int exitCode = RunHome(new string[0], form =>
        {
            // Every message box in this run is answered with OK, the upgrade question first.
            if (form.GetType().Name != "MessageBoxForm")
                return false;
            form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            return true;
        });

        Assert.Equal(0, exitCode);
        Assert.Equal(new[] { "MessageBoxForm", "TerminalProgressDialog" }, shown.Take(2));
        database = OpenArchive();
        // Scalar gives null when no row matches, so NotNull proves that the index and the column
        // are back in Firebird's system tables.
        Assert.True(Assert.Single(database.FileGroupList(false)).NeedsUpgrade == false);
        using (FbConnection messages = database.OpenFileGroup())
        {
            Assert.NotNull(database.Scalar(messages, "SELECT RDB$INDEX_NAME FROM RDB$INDICES WHERE RDB$INDEX_NAME = 'MESSAGES_FOLDER'"));
            Assert.NotNull(database.Scalar(messages, "SELECT RDB$FIELD_NAME FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'MESSAGES' AND RDB$FIELD_NAME = 'ARCHIVED'"));
        }
    }

    [Fact]
    public void APasswordProtectedKeyOpensWithItsPasswordOnly()
    {
        KeyFile key = KeyFile.FromKeyFile(Path.Combine(dataDirectory, RalviRioDatabase.DatabaseKeyFileName));
        // Puts a password on the archive's key file, so the start has to ask for it.
        key.ChangePassword(KeyPassword, null);
        int attempts = 0;

        int exitCode = RunHome(new string[0], form =>
        {
            if (!(form is HomeLoginDialog))
                return false;
            // The first attempt is wrong; its message box is closed by AnswerAsTheUser, the login
            // dialog then comes back to the top and gets the right password. That makes two
            // attempts.
            Type(form, "edtPassword", attempts++ == 0 ? "not-the-password" : KeyPassword);
            Click(form, "btnOK");
            return true;
        });

        Assert.Equal(0, exitCode);
        Assert.Equal(2, attempts);
        Assert.Equal(new[] { "HomeLoginDialog", "MessageBoxForm" }, shown.Take(2));
        Assert.Contains("MainForm", shown);
    }

    [Fact]
    public void TheForgottenPasswordLinkAsksForTheRecoveryPassphraseAndCancelOpensNothing()
    {
        string keyFileName = Path.Combine(dataDirectory, RalviRioDatabase.DatabaseKeyFileName);
        KeyFile.FromKeyFile(keyFileName).ChangePassword(KeyPassword, null);
        string keyBefore = File.ReadAllText(keyFileName);
        int attempts = 0;

        int exitCode = RunHome(new string[0], form =>
        {
            if (form is HomeLoginDialog)
                form.GetType().GetMethod("lblForgottenPassword_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
            else if (form is HomeLoginRecoveryDialog && attempts++ == 0)
            {
                Type(form, "edtPassphrase", "no such passphrase");
                Click(form, "btnOK");
            }
            else if (form is HomeLoginRecoveryDialog)
                Click(form, "btnCancel");
            else
                return false;
            return true;
        });

        Assert.Equal(0, exitCode);
        Assert.Equal(new[] { "HomeLoginDialog", "HomeLoginRecoveryDialog", "MessageBoxForm" }, shown);
        // Neither the failed passphrase nor Cancel rewrote the key file.
        Assert.Equal(keyBefore, File.ReadAllText(keyFileName));
    }

    /// <summary>
    /// The older layout: the file group database, the index and content files under
    /// DefaultFileGroup, which the FILEGROUP table names.
    /// </summary>
    private string MakeNestedLayout(params string[] fileGroupPaths)
    {
        RalviRioDatabase database = OpenArchive();
        using (FbConnection master = database.OpenMaster())
        {
            // Replaces the FILEGROUP rows with the given paths.
            database.Execute(master, "DELETE FROM FILEGROUP");
            foreach (string path in fileGroupPaths)
                database.Execute(master, "INSERT INTO FILEGROUP (PATH) VALUES (@p0)", path);
        }
        string nested = Path.Combine(dataDirectory, "DefaultFileGroup");
        Directory.CreateDirectory(Path.Combine(nested, "Content", "0"));
        // The file group database is moved under DefaultFileGroup, and content, index and marker
        // files are added beside it.
        File.Move(Path.Combine(dataDirectory, RalviRioDatabase.FileGroupFileName), Path.Combine(nested, RalviRioDatabase.FileGroupFileName));
        File.WriteAllText(Path.Combine(nested, "Content", "0", "42.dat"), "content");
        File.WriteAllText(Path.Combine(nested, "Index1.dat"), "index");
        File.WriteAllText(Path.Combine(nested, "Content", "$ralviriocontent"), "");
        return nested;
    }

    [Fact]
    public void TheOlderNestedLayoutIsFlattenedWhenTheArchiveOpens()
    {
        string nested = MakeNestedLayout("~/DefaultFileGroup");

        int exitCode = RunHome(new string[0]);

        Assert.Equal(0, exitCode);
        Assert.Contains("MainForm", shown);
        Assert.False(Directory.Exists(nested));
        // The content file from Content/0 ends up directly in the data directory.
        Assert.Equal("content", File.ReadAllText(Path.Combine(dataDirectory, "42.dat")));
        Assert.True(File.Exists(Path.Combine(dataDirectory, "Index1.dat")));
        Assert.True(File.Exists(Path.Combine(dataDirectory, RalviRioDatabase.FileGroupFileName)));
    }

    [Fact]
    public void ANestedArchiveWithOtherFileGroupsIsLeftAsItIsAndTheDirectoryAskedFor()
    {
        // A second file group row keeps the application from flattening the layout.
        string nested = MakeNestedLayout("~/DefaultFileGroup", "~/Other");

        int exitCode = RunHome(new string[0], form =>
        {
            if (!(form is HomeDataDirectoryDialog))
                return false;
            Click(form, "btnCancel");
            return true;
        });

        Assert.Equal(0, exitCode);
        // A message and then the directory dialog appear; Cancel leaves every file where it was.
        Assert.Equal(new[] { "MessageBoxForm", "HomeDataDirectoryDialog" }, shown);
        Assert.True(File.Exists(Path.Combine(nested, RalviRioDatabase.FileGroupFileName)));
        Assert.True(File.Exists(Path.Combine(nested, "Content", "0", "42.dat")));
    }

    [Fact]
    public void ACommandFromALaterStartRunsInTheOpenWindow()
    {
        int mainWindowTurns = 0;

        int exitCode = RunHome(new string[0], form =>
        {
            // Only the first turn of the main window sends the command; the second turn returns
            // false, so the window is closed.
            if (!(form is MainForm) || mainWindowTurns++ > 0)
                return false;
            // "archive" without its profile IDs is the user's error: the window shows it.
            new Thread(() => HomeCommandClient.Send(new[] { "archive" })).Start();
            return true;
        });

        Assert.Equal(0, exitCode);
        // The window came back to the top after the error box was closed, so it was handed on a
        // second time.
        Assert.Equal(2, mainWindowTurns);
        Assert.Equal("MessageBoxForm", shown.Last());
    }

    /// <summary>
    /// A folder of the user's archive holding a message.
    /// </summary>
    private long AddFolderWithMessage(string name)
    {
        RalviRioDatabase database = OpenArchive();
        using (FbConnection master = database.OpenMaster())
        using (FbConnection messages = database.OpenFileGroup())
        {
            database.Execute(master, "INSERT INTO FOLDERS (FULLNAME) VALUES (@p0)", name);
            // The new folder's ID is read back so the message can refer to it.
            long id = (long)database.Scalar(master, "SELECT ID FROM FOLDERS WHERE FULLNAME = @p0", name);
            database.Execute(messages, "INSERT INTO MESSAGES (FOLDERID, SUBJECT) VALUES (@p0, 'Hello')", id);
            return id;
        }
    }

    private void LoseFolder(string name)
    {
        RalviRioDatabase database = OpenArchive();
        // Only the folder row goes; the message still refers to the old ID.
        using (FbConnection master = database.OpenMaster())
            database.Execute(master, "DELETE FROM FOLDERS WHERE FULLNAME = @p0", name);
    }

    /// <summary>
    /// The ID of the folder that now holds the message.
    /// </summary>
    private long? FolderOfMessage(string folderName)
    {
        RalviRioDatabase database = OpenArchive();
        using (FbConnection master = database.OpenMaster())
        using (FbConnection messages = database.OpenFileGroup())
        {
            object folder = database.Scalar(master, "SELECT ID FROM FOLDERS WHERE FULLNAME = @p0", folderName);
            object holder = database.Scalar(messages, "SELECT FOLDERID FROM MESSAGES WHERE SUBJECT = 'Hello'");
            // Gives the folder's ID only when the 'Hello' message refers to it, so a folder
            // re-created under a new ID that the message does not point to gives null. Scalar
            // reads the first 'Hello' row, and each test adds one.
            return folder != null && (long)folder == (long)holder ? (long?)folder : null;
        }
    }

    [Fact]
    public void InlineRecoveryGivesBackALostFolderByItsRecoveryRecord()
    {
        string mail = userFolder + "/mail";
        AddFolderWithMessage(mail);

        // The recovery records are written while the folder still exists; inline recovery later
        // re-creates the folder from them.
        Assert.Equal(0, RunHome(new[] { "/recreaterecoveryrecords" }));
        LoseFolder(mail);
        Assert.Equal(0, RunHome(new[] { "/inlinerecovery" }));

        Assert.NotNull(FolderOfMessage(mail));
        // Maintenance starts close the window once the operation is read: no first-run dialog.
        Assert.Equal(new[] { "TerminalProgressDialog" }, shown.Distinct());
    }

    [Fact]
    public void TheRecoverToolPutsMessagesOfAnUnrecordedFolderUnderRecovered()
    {
        long id = AddFolderWithMessage(userFolder + "/mail");
        LoseFolder(userFolder + "/mail");

        int exitCode = RunHome(new[] { "recover", "--archive", dataDirectory });

        Assert.Equal(0, exitCode);
        // The recover command shows only its console output dialog.
        Assert.Equal(new[] { "ConsoleOutputDialog" }, shown);
        // With no recovery record, the message goes under Recovered, named by the old folder ID;
        // ID 7 would give userFolder + "/Recovered/7".
        Assert.NotNull(FolderOfMessage(userFolder + "/Recovered/" + id));
    }

    /// <summary>
    /// An e-mail files profile is made on the Archive page with the wizard and the editor, as a
    /// user would, and run by the Home command: its three messages are archived in folders named
    /// after the directory, and the page shows its result.
    /// </summary>
    [Fact]
    public void AnEmailFilesProfileMadeOnTheArchivePageRunsByTheHomeCommand()
    {
        string mails = Path.Combine(dataDirectory, "inbox");
        ProfileTests.WriteFile(mails, "a.eml", ProfileTests.Mail("one"));
        ProfileTests.WriteFile(mails, "b.eml", ProfileTests.Mail("two"));
        ProfileTests.WriteFile(mails, "sub/c.eml", ProfileTests.Mail("three"));
        string lastResult = null;
        int[] archived = null;
        bool indexCurrent = false;

        RunHome(new string[0], form =>
        {
            if (form is ProfileEditorDialog)
            {
                // Sets the editor's "Folder" row to the mail directory before OK.
                DataGridViewRow folder = ServerClientWindowTests.Find<DataGridView>(form).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Folder");
                folder.Cells[1].Value = mails;
                form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                return true;
            }
            // The page is worked only on the first turn of the main window; after lastResult is
            // set, false lets AnswerAsTheUser close the window.
            if (!(form is MainForm) || lastResult != null)
                return false;
            MainForm main = (MainForm)form;
            main.OpenPage(PageId.Archive);
            PageProfiles page = ServerClientWindowTests.Find<PageProfiles>(main);
            // Clicking the item opens the editor inside this answer, and the timer hands it on
            // during that modal loop.
            ServerClientWindowTests.Find<ToolStrip>(page).Items.OfType<ToolStripDropDownButton>().Single().DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "E-mail files (EML)").PerformClick();
            ListView list = ServerClientWindowTests.Find<ListView>(page);
            ProfileInfo profile = (ProfileInfo)list.Items.Cast<ListViewItem>().Single().Tag;

            // A repeated ID runs the profile once.
            main.ExecuteHomeCommand(new[] { "archive", "--id=" + profile.ProfileID + "," + profile.ProfileID });
            // The page lists its profiles again once the run has ended.
            DateTime until = DateTime.Now.AddSeconds(60);
            // DoEvents keeps messages and the timer running while waiting. After 60 seconds the
            // loop ends anyway, and the StartsWith check then fails.
            while (list.Items[0].SubItems[3].Text == RalviRio.Client.AdminTools.SR.ProfMgrLastResultNotAvailable && DateTime.Now < until)
                Application.DoEvents();
            lastResult = list.Items[0].SubItems[3].Text;
            // a.eml and b.eml give 2 messages in inbox; sub/c.eml gives 1 in inbox/sub.
            archived = new[] { userFolder + "/inbox", userFolder + "/inbox/sub" }.Select(f => ClientSession.Current.Intf.MessageList(f).Length).ToArray();
            indexCurrent = !ClientSession.Current.Intf.IndexList().Any(HomeApplication.IndexNeedsRebuild);
            return false;
        });

        Assert.StartsWith("Succeeded today", lastResult);
        Assert.Equal(new[] { 2, 1 }, archived);
        Assert.True(indexCurrent);
        // The timer records every form, so no error box appeared during the run.
        Assert.DoesNotContain("MessageBoxForm", shown);
    }

    [Fact]
    public void TheGeneralPageShowsTheIndexStateAndItsLinkRebuildsTheIndex()
    {
        var states = new List<string>();

        int exitCode = RunHome(new string[0], form =>
        {
            if (!(form is MainForm main))
                return false;
            // The start has built the index; a lost index file asks for a rebuild.
            Func<Label> shownState = () => ServerClientWindowTests.FindAll<Label>(ServerClientWindowTests.FindAll<RalviRio.Client.AdminTools.PageHomeGeneral>(main).Single(p => p.Visible)).Single(l => l.Visible && l.Text.StartsWith("The search index"));
            main.OpenPage(PageId.HomeGeneral);
            states.Add(shownState().Text);
            // Deleting the index files is what makes the page ask for a rebuild.
            foreach (string index in Directory.GetFiles(dataDirectory, "Index*.dat"))
                File.Delete(index);
            // Switching to another page and back makes the General page read the index state
            // again.
            main.OpenPage(PageId.StartPage);
            main.OpenPage(PageId.HomeGeneral);
            LinkLabel state = (LinkLabel)shownState();
            states.Add(state.Text);
            // OnLinkClicked is protected, so it is invoked by reflection with the first link, as a
            // click would; the rebuild runs before the state is read again.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(state, new object[] { new LinkLabelLinkClickedEventArgs(state.Links[0]) });
            states.Add(shownState().Text);
            main.Close();
            return true;
        });

        Assert.Equal(0, exitCode);
        Assert.Equal(new[] { "The search index is up to date.", "The search index needs to be rebuilt. Click here to rebuild it now.", "The search index is up to date." }, states);
        Assert.NotEmpty(Directory.GetFiles(dataDirectory, "Index*.dat"));
    }
}
