/*
 * Each test calls client code on an STA thread logged on as admin, while a WinForms timer hands
 * each dialog that opens to the next scripted step. RunAsAdmin first makes sure admin's password
 * is NewAdminPassword and then opens the ServerConnection. ClientSession.Current is set so that
 * the wizard, credential manager and MDaemon dialog calls in body talk to the fixture's server.
 * Tests in this class share one fixture archive in no set order, so each test undoes what it
 * stores: the address is cleared and all credentials are deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalviRio.Client;
using RalviRio.Client.AdminTools;
using RalviRio.Client.CredentialManager;
using RalviRio.Client.ProfileWizards;
using RalviRio.Common.Types;
using RalviRio.Controls;
using Xunit;

/// <summary>
/// The Exchange archiving wizard's address check with the Directory services page, the
/// credential manager and the MDaemon dialog, against the server stand-in as admin.
/// </summary>
public class AddressAndCredentialTests : IClassFixture<ArchiveServerFixture>
{
    private readonly ArchiveServerFixture archive;

    public AddressAndCredentialTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    /// <summary>
    /// Logs on as admin the way the client does and runs body on a window thread; each form that
    /// opens gets the next step in turn (a step that opens a dialog meets the next step there).
    /// </summary>
    private void RunAsAdmin(Action body, params Action<Form>[] steps)
    {
        // Runs only once per fixture, and the logon below relies on it having run, because it logs
        // on with NewAdminPassword.
        archive.ChangeDefaultPassword();
        Exception error = null;
        // Counts the steps handed out so far; after Join the test thread reads it to check that
        // every step met a form.
        int next = 0;
        Thread thread = new Thread(delegate ()
        {
            // A form gets at most one step; a form that stays open after its step is passed over
            // on later ticks.
            HashSet<Form> handled = new HashSet<Form>();
            // A step runs from the message queue, so the dialogs it opens meet the timer.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // Takes the last visible form not yet handled as the one on top, for example the
                // wizard's question box before the Directory services page that Yes opens.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !handled.Contains(f));
                // Once every step is used, further forms are left alone, so an unexpected dialog
                // keeps body from returning and the Join below fails with "A dialog stayed open".
                if (form == null || next >= steps.Length)
                    return;
                handled.Add(form);
                Action<Form> step = steps[next++];
                form.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        step(form);
                    }
                    catch (Exception ex)
                    {
                        // Only the first failure is kept. Closing the form ends its modal loop, so
                        // body can return and the thread can finish.
                        error = error ?? ex;
                        form.Close();
                    }
                });
            };
            timer.Start();
            try
            {
                // Logs on over HTTP to the fixture's server the same way the client does, using
                // the changed password.
                using (ServerConnection session = new ServerConnection(archive.Server, "admin", ArchiveServerFixture.NewAdminPassword, false, null, null))
                {
                    session.AuthenticateAndInitialize();
                    // ProductType is copied from the server's environment info before body runs,
                    // next to the current session.
                    ProductInfo.ProductType = session.ServerEnvironmentInfo.ProductType;
                    ClientSession.Current = session;
                    body();
                }
            }
            catch (Exception ex)
            {
                // An exception from body, including an Assert that fails inside body, lands here
                // and is reported by Assert.Null below.
                error = ex;
            }
            timer.Dispose();
        });
        // WinForms dialogs and their message loops need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "A dialog stayed open.");
        Assert.Null(error);
        // Fails if a scripted step never met a form, for example when a question the test expected
        // was not asked.
        Assert.Equal(steps.Length, next);
    }

    private static void Press(Form form, string text)
    {
        // Mnemonic ampersands are removed before comparing, so "&Yes" matches "Yes". Single throws
        // unless exactly one button matches, and inside a step that error is caught and recorded.
        ServerClientWindowTests.FindAll<Button>(form).Single(b => b.Text.Replace("&", "") == text).PerformClick();
    }

    private static string[] Rows(Control parent)
    {
        return ServerClientWindowTests.Find<SimpleDataGrid>(parent).Items.Cast<ListViewItem>()
            .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
    }

    private static ArchiveProfile RunExchangeArchiveWizard(out bool showEditor)
    {
        // The lists are built once per process, for the role of who logs on first.
        ProfileWizardCatalog.ArchiveProfileWizardGroups = null;
        ProfileWizardCatalog.Initialize();
        // Single requires exactly one Exchange archiving wizard among the server wizards.
        ExportWizard wizard = ProfileWizardCatalog.ArchiveProfileWizardGroup_Servers.Wizards.OfType<ExchangeArchiveWizard>().Single();
        return wizard.Run(null, out showEditor);
    }

    private static Action<Form> SetAddress(string user, string address)
    {
        return page =>
        {
            SimpleDataGrid users = ServerClientWindowTests.Find<SimpleDataGrid>(page);
            // The row is picked by its key (the user name) before the address is typed and Set is
            // pressed. If Set refuses the address, the refusal box opens inside Press and meets
            // the following step before Close runs.
            users.SelectedKey = user;
            ServerClientWindowTests.Find<MSTextBox>(page).Text = address;
            Press(page, "Set");
            page.Close();
        };
    }

    [Fact]
    public void TheExchangeArchivingWizardAsksForTheAddressesAndGoesOnOnceAdminHasOne()
    {
        ArchiveProfile profile = null;
        bool showEditor = false;

        RunAsAdmin(() => profile = RunExchangeArchiveWizard(out showEditor),
            question => Press(question, "Yes"),
            SetAddress("admin", "admin@example.com"));

        // The wizard went on past the address check, with the journal connector and a request to
        // open the editor.
        Assert.Equal("ExchangeJournal", profile.Connector.Name);
        Assert.True(showEditor);

        // After a new logon the page in the tree shows the address.
        string[] rows = null;
        // A separate GUI logon reads the page from the server, which shows the address was stored
        // there and not only kept in the wizard.
        new ServerClientWindowTests(archive).RunGuiWith("admin", ArchiveServerFixture.NewAdminPassword, main =>
        {
            main.OpenPage(PageId.DirectoryServices);
            rows = Rows(ServerClientWindowTests.Find<PageDirectoryServices>(main));
        }, out string[] dialogs);
        Assert.Contains("admin|admin@example.com", rows);
        // Clears the address so the other tests of this class, which share the archive, start with
        // admin having none.
        SetAddressOnServer("admin", "");
    }

    private void SetAddressOnServer(string user, string address)
    {
        RunAsAdmin(() => ClientSession.Current.Intf.UserSetPrimarySmtpAddress(user, address));
    }

    [Fact]
    public void WithoutAnAddressTheWizardStops()
    {
        // Starts as true so that Assert.False below proves Run set it.
        bool showEditor = true;
        ArchiveProfile declined = null, closed = null;

        // No at the question opens nothing; closing the page without an address stops too, an
        // address that is none being refused.
        RunAsAdmin(() => declined = RunExchangeArchiveWizard(out showEditor), question => Press(question, "No"));
        Assert.False(showEditor);
        // Steps in order: Yes to the question, the page with an invalid address, then OK on the
        // refusal. The page is then closed with no address set.
        RunAsAdmin(() => closed = RunExchangeArchiveWizard(out showEditor), question => Press(question, "Yes"),
            SetAddress("admin", "admin at example.com"), refusal => Press(refusal, "OK"));

        Assert.Null(declined);
        Assert.Null(closed);
        Assert.False(showEditor);
    }

    [Fact]
    public void TheCredentialManagerAddsAndDeletesAMicrosoft365Credential()
    {
        var lists = new List<string[]>();
        // Starts at 0 so that Assert.Null proves the dialog returned null after Close.
        long? chosen = 0;

        RunAsAdmin(() => chosen = CredentialManagerDialog.ShowDialog(null, null, CredentialType.Office365_Modern),
            manager =>
            {
                // Create... opens the create dialog, which takes the second step. Delete opens the
                // confirmation, which takes the third. The rows are read after each so both states
                // are captured.
                Press(manager, "Create...");
                lists.Add(Rows(manager));
                Press(manager, "Delete");
                lists.Add(Rows(manager));
                Press(manager, "Close");
            },
            create =>
            {
                ServerClientWindowTests.Find<MSTextBox>(create).Text = "Contoso";
                Press(create, "OK");
            },
            confirm => Press(confirm, "OK"));

        Assert.Equal(new[] { "Contoso|Microsoft 365" }, lists[0]);
        Assert.Empty(lists[1]);
        Assert.Null(chosen);
    }

    [Fact]
    public void TheCredentialManagerListsOnlyTheAskedTypeAndEditsACredentialInPlace()
    {
        var lists = new List<string[]>();
        string tenantShown = null;
        long? chosen = null;

        RunAsAdmin(() =>
        {
            // A credential of another type is saved first; lists[0] then holding only the
            // Microsoft 365 row shows that the list is filtered by type.
            ClientSession.Current.Intf.CredentialSave(new CredentialInfo { Type = CredentialType.SignedEnvelope, Description = "Journal" });
            chosen = CredentialManagerDialog.ShowDialog(null, null, CredentialType.Office365_Modern);
        },
            manager =>
            {
                Press(manager, "Create...");
                // The edit dialog shows the credential just created, as the tenant read from its
                // second box proves; its name is changed in place.
                Press(manager, "Edit...");
                lists.Add(Rows(manager));
                // Apply ends the dialog with the chosen credential's ID, which is compared with
                // the stored credential below.
                Press(manager, "Apply");
            },
            create =>
            {
                MSTextBox[] boxes = ServerClientWindowTests.FindAll<MSTextBox>(create).ToArray();
                boxes[0].Text = "Contoso";
                boxes[1].Text = "contoso.onmicrosoft.com";
                Press(create, "OK");
            },
            edit =>
            {
                MSTextBox[] boxes = ServerClientWindowTests.FindAll<MSTextBox>(edit).ToArray();
                tenantShown = boxes[1].Text;
                boxes[0].Text = "Contoso tenant";
                Press(edit, "OK");
            });

        Assert.Equal("contoso.onmicrosoft.com", tenantShown);
        Assert.Equal(new[] { "Contoso tenant|Microsoft 365" }, lists[0]);

        // With no type asked for, Create has no editor to open.
        bool createEnabled = true;
        RunAsAdmin(() => CredentialManagerDialog.ShowDialog(null, null),
            manager =>
            {
                // Compared without removing the ampersand, so this button's text must be exactly
                // "Create...".
                createEnabled = ServerClientWindowTests.FindAll<Button>(manager).Single(b => b.Text == "Create...").Enabled;
                Press(manager, "Close");
            });
        Assert.False(createEnabled);
        // Both credentials, Journal included, are deleted so the other tests start with none. An
        // Assert that fails in this body fails the test through the recorded error.
        RunAsAdmin(() =>
        {
            CredentialSet stored = ClientSession.Current.Intf.CredentialsGet();
            Assert.Equal(chosen, stored.Single(c => c.Type == CredentialType.Office365_Modern).CredentialId);
            foreach (CredentialInfo credential in stored)
                ClientSession.Current.Intf.CredentialDelete(credential.CredentialId);
        });
    }

    [Fact]
    public void TheMDaemonDialogChecksTheAddressesForSeveralMailboxesOnly()
    {
        ArchiveProfile single = null, multidrop = null;
        int questions = 0;

        // Single mailbox is the choice when the dialog opens, so OK alone returns a profile. With
        // only one step, a question here would stay unanswered and the Join would fail.
        RunAsAdmin(() => single = MDaemonProfileWizardDialog.ShowDialogEx(null), dialog => Press(dialog, "OK"));
        // Declining the question keeps the dialog open; Cancel then returns nothing.
        RunAsAdmin(() => multidrop = MDaemonProfileWizardDialog.ShowDialogEx(null),
            dialog =>
            {
                ServerClientWindowTests.FindAll<RadioButton>(dialog).Single(r => r.Text == "Multidrop mailbox").Checked = true;
                Press(dialog, "OK");
                // After No the dialog is still open, so Cancel, pressed within the same step, can
                // close it.
                Press(dialog, "Cancel");
            },
            question =>
            {
                questions++;
                Press(question, "No");
            });

        Assert.Equal(SingleMailboxProfile.SingleMailboxProfileSubType.MDaemon, Assert.IsType<SingleMailboxProfile>(single).SubType);
        // The question was asked exactly once, only for the multidrop choice.
        Assert.Equal(1, questions);
        Assert.Null(multidrop);
    }
}
