/*
 * Exercises the server interface's message calls over an authenticated ServerConnection, and the
 * main window's folder view, drag-and-drop and quick search. Mail builds a small RFC 822 message
 * whose subject, extra headers and body the tests choose. Found runs a search and returns the
 * sorted subjects, so the assertions do not depend on result order. The call tests check header
 * decoding, the search field and folder filters, and that a non-admin user reaches only his own
 * archive. The window test reaches private fields and event handlers of MainForm through
 * reflection and answers the message inspector by pressing Esc.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using RalviRio.Client;
using RalviRio.Controls;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;
using Xunit;

/// <summary>
/// The archive stand-in's message calls, over HTTP as the server client makes them.
/// </summary>
public class MessageCallsTests : IClassFixture<ArchiveServerFixture>
{
    private readonly ArchiveServerFixture archive;

    public MessageCallsTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    /// <summary>
    /// Each extra header must end in CRLF. The CRLF after headers is the blank line that ends the
    /// header block. For example, Mail("X") gives From, To, "Subject: X", an empty line, then
    /// Hello.
    /// </summary>
    internal static byte[] Mail(string subject, string headers = "", string body = "Hello")
    {
        return Encoding.UTF8.GetBytes("From: Anna <anna@example.org>\r\nTo: Ben <ben@example.org>\r\nSubject: " + subject + "\r\n" + headers + "\r\n" + body + "\r\n");
    }

    private ServerConnection Logon(string user, string password)
    {
        // The interface is usable only after AuthenticateAndInitialize. The caller disposes the
        // connection.
        ServerConnection connection = new ServerConnection(archive.Server, user, password, false, null, null);
        connection.AuthenticateAndInitialize();
        return connection;
    }

    /// <summary>
    /// The callback chooses which fields and filters apply. Without any Query field, the query
    /// matches nothing, as the body-only searches show.
    /// </summary>
    private static string[] Found(IServerInterface intf, string query, Action<MessageSearchCriteria> set)
    {
        MessageSearchCriteria criteria = new MessageSearchCriteria { Query = query };
        set(criteria);
        return intf.MessageSearch(criteria).Select(m => m.Subject).OrderBy(s => s).ToArray();
    }

    [Fact]
    public void TheHeadersGiveSubjectSenderAndDate()
    {
        archive.ChangeDefaultPassword();
        using (ServerConnection connection = Logon("admin", ArchiveServerFixture.NewAdminPassword))
        {
            // The subject is folded onto a second line and mixes two encoded words with plain
            // text. The expected value shows the whitespace between the adjacent encoded words is
            // dropped, while the space before "and" is kept.
            byte[] content = Encoding.ASCII.GetBytes("Subject: =?UTF-8?B?R3LDvMOfZQ==?=\r\n =?ISO-8859-1?Q?aus_K=F6ln?= and more\r\n"
                + "From: =?utf-8?Q?J=C3=BCrgen?= <j@example.org>\r\nDate: Tue, 1 Jul 2003 10:52:37 +0200 (CEST)\r\n\r\nBody\r\n");
            long id = connection.Intf.MessageStoreContent("admin", content);

            MessageInfo message = connection.Intf.MessageGetInfo(1, id);
            Assert.Equal("Grüßeaus Köln and more", message.Subject);
            Assert.Equal("Jürgen <j@example.org>", message.Sender);
            // The +0200 offset is applied, so 10:52:37 becomes 08:52:37, and the trailing "(CEST)"
            // comment is ignored.
            Assert.Equal(new DateTime(2003, 7, 1, 8, 52, 37), message.Received);
            // The stored bytes come back unchanged.
            Assert.Equal(content, connection.Intf.MessageGetContent(1, id));
            Assert.Null(connection.Intf.MessageGetInfo(1, connection.Intf.MessageStoreContent("admin", Mail("No date"))).Received);
            // Base64 that cannot be decoded leaves the subject as written, and an impossible date
            // (31 February) gives a null Received instead of an error.
            MessageInfo broken = connection.Intf.MessageGetInfo(1, connection.Intf.MessageStoreContent("admin", Mail("=?UTF-8?B?not*base64?=", "Date: Sat, 31 Feb 2024 10:00:00 +0000\r\n")));
            Assert.Equal(new object[] { "=?UTF-8?B?not*base64?=", null }, new object[] { broken.Subject, broken.Received });
        }
    }

    [Fact]
    public void ASearchChecksTheChosenFieldsInTheChosenFolders()
    {
        archive.ChangeDefaultPassword();
        using (ServerConnection connection = Logon("admin", ArchiveServerFixture.NewAdminPassword))
        {
            IServerInterface intf = connection.Intf;
            intf.FolderCreate("admin/Projects");
            intf.FolderCreate("admin/Projects/Old");
            intf.MessageStoreContent("admin/Projects", Mail("Budget plan"));
            intf.MessageStoreContent("admin/Projects/Old", Mail("Old plan", "Cc: Zoe <zoe@example.org>\r\nDate: Mon, 3 Jan 2000 09:00:00 +0000\r\n"));
            // The text part uses a quoted-printable soft break ("=" at line end), so "quarter" and
            // "ly" join into "quarterly". The attachment is base64, and its text is found only
            // through QueryAttachmentContents, as the two "agenda" searches show.
            intf.MessageStoreContent("admin/Projects", Mail("Report", "MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n",
                "--b1\r\nContent-Type: text/plain\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\nthe quarter=\r\nly figures\r\n"
                + "--b1\r\nContent-Type: text/plain; name=\"notes.txt\"\r\nContent-Disposition: attachment; filename=\"notes.txt\"\r\nContent-Transfer-Encoding: base64\r\n\r\nc2VjcmV0IGFnZW5kYQ==\r\n--b1--"));

            // Matching ignores case.
            Assert.Equal(new[] { "Budget plan", "Old plan" }, Found(intf, "PLAN", c => c.QuerySubject = true));
            // The word appears only in subjects, and the body is "Hello".
            Assert.Empty(Found(intf, "plan", c => c.QueryMessageBody = true));
            Assert.Equal(new[] { "Report" }, Found(intf, "quarterly", c => c.QueryMessageBody = true));
            Assert.Equal(new[] { "Report" }, Found(intf, "notes.txt", c => c.QueryAttachments = true));
            Assert.Equal(new[] { "Report" }, Found(intf, "agenda", c => c.QueryAttachmentContents = true));
            Assert.Empty(Found(intf, "agenda", c => c.QueryMessageBody = true));
            Assert.Equal(new[] { "Old plan" }, Found(intf, "zoe", c => c.QueryFromToCcBcc = true));
            // Without FolderRecurse, the subfolder's message is left out.
            Assert.Equal(new[] { "Budget plan" }, Found(intf, "plan", c => { c.QuerySubject = true; c.Folder = "admin/Projects"; }));
            Assert.Equal(new[] { "Budget plan", "Old plan" }, Found(intf, "plan", c => { c.QuerySubject = true; c.Folder = "admin/Projects"; c.FolderRecurse = true; }));
            // "Budget plan" has no Date header and is not returned under DateTo.
            Assert.Equal(new[] { "Old plan" }, Found(intf, "plan", c => { c.QuerySubject = true; c.DateTo = new DateTime(2001, 1, 1); }));
            Assert.Equal(new[] { "Budget plan", "Old plan" }, Found(intf, "plan", c => { c.QuerySubject = true; c.ArchiveDateLastDays = 1; }));
            // A null query with only a folder lists every message below it.
            Assert.Equal(new[] { "Budget plan", "Old plan", "Report" }, Found(intf, null, c => { c.Folder = "admin/Projects"; c.FolderRecurse = true; }));
        }

        // The quick search of an administrator looks in the archive named as he is.
        archive.CreateUser("Kim", "Kim-Password1", true);
        using (ServerConnection connection = Logon("Kim", "Kim-Password1"))
        {
            // The message is stored in "kim" but found by searching the user name "Kim", so folder
            // names match regardless of case here.
            connection.Intf.MessageStoreContent("kim", Mail("Kim's plan"));
            Assert.Equal(new[] { "Kim's plan" }, Found(connection.Intf, "plan", c => { c.QuerySubject = true; c.Folder = connection.UserName; c.FolderRecurse = true; }));
        }
    }

    [Fact]
    public void AUserReadsAndWritesOnlyHisOwnArchive()
    {
        archive.ChangeDefaultPassword();
        archive.CreateUser("lea", "lea-Password1", false);
        long adminsMessage;
        using (ServerConnection admin = Logon("admin", ArchiveServerFixture.NewAdminPassword))
            adminsMessage = admin.Intf.MessageStoreContent("admin", Mail("Salary list"));
        using (ServerConnection lea = Logon("lea", "lea-Password1"))
        {
            IServerInterface intf = lea.Intf;
            intf.FolderCreate("lea/Inbox");
            long own = intf.MessageStoreContent("lea", Mail("Lunch list"));

            // Each access across archives, in either direction, throws
            // ServerAccessDeniedException.
            Assert.Throws<ServerAccessDeniedException>(() => intf.MessageMove(1, new[] { own }, "admin"));
            Assert.Throws<ServerAccessDeniedException>(() => intf.MessageMove(1, new[] { adminsMessage }, "lea/Inbox"));
            Assert.Throws<ServerAccessDeniedException>(() => intf.MessageStoreContent("admin", Mail("Spam")));
            Assert.Throws<ServerAccessDeniedException>(() => intf.MessageGetContent(1, adminsMessage));
            // The search returns only the user's own message, even though the admin's subject also
            // matches.
            Assert.Equal(new[] { "Lunch list" }, Found(intf, "list", c => c.QuerySubject = true));
            // MessageList covers only the named folder and not its subfolders, which is why "lea"
            // is empty after the move.
            Assert.Equal("lea", Assert.Single(intf.MessageList("lea")).FolderFullName);

            intf.MessageMove(1, new[] { own }, "lea/Inbox");
            Assert.Empty(intf.MessageList("lea"));
            Assert.Equal("Lunch list", Assert.Single(intf.MessageList("lea/Inbox")).Subject);
        }
    }
}

public class MessageWindowTests : IClassFixture<ArchiveServerFixture>
{
    private readonly ArchiveServerFixture archive;

    public MessageWindowTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    private static object Field(MainForm main, string name)
    {
        // Reads a private instance field by name and throws if it is absent.
        return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
    }

    /// <summary>
    /// The main window's handler of a drag event over the tree at the screen point; the effect it sets.
    /// </summary>
    private static DragDropEffects Drag(MainForm main, string handler, DataObject data, Point at)
    {
        // Coordinates are screen points. Move is the allowed effect and None is the start, so the
        // result is whatever the handler sets.
        DragEventArgs e = new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.None);
        // The handler is private and is invoked with a null sender.
        typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, e });
        return e.Effect;
    }

    /// <summary>
    /// True where Esc was taken by the dialog, which is then closed by it or not at all.
    /// </summary>
    private static bool PressEscape(Form dialog)
    {
        // ProcessDialogKey is protected, so it is called through reflection. It returns true when
        // the form handled the key.
        return (bool)typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { Keys.Escape });
    }

    [Fact]
    public void AFolderListsItsMessagesWhichAreDraggedToAnotherFolderAndFoundByTheQuickSearch()
    {
        archive.ChangeDefaultPassword();
        string[] listed = null, left = null, found = null;
        DragDropEffects effect = DragDropEffects.None;
        bool escaped = false;
        new ServerClientWindowTests(archive).RunGuiWith("admin", ArchiveServerFixture.NewAdminPassword, main =>
        {
            IServerInterface intf = ClientSession.Current.Intf;
            intf.FolderCreate("admin/Inbox");
            intf.FolderCreate("admin/Done");
            foreach (string subject in new[] { "Offer one", "Offer two", "Invoice" })
                intf.MessageStoreContent("admin/Inbox", MessageCallsTests.Mail(subject));
            IMainFormHost host = main;
            // The folders created over the interface must be reloaded before the tree path and
            // Inbox can be found.
            host.RefreshFolders();
            host.SelectFolder("admin/Inbox");
            PageFolderView page = ServerClientWindowTests.Find<PageFolderView>(main);
            ListView messages = ServerClientWindowTests.Find<ListView>(page);
            listed = messages.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

            // Selects "Offer one" and "Offer two" and leaves "Invoice" behind.
            messages.Items[0].Selected = messages.Items[1].Selected = true;
            MSTreeView tree = (MSTreeView)Field(main, "masterTreeView");
            // The user's own archive root is shown as "My archive".
            TreeNode done = tree.FindNodeByPath(new[] { "My archive", "Done" });
            // The handlers read the selection from this named data format.
            DataObject data = new DataObject("RalviRioDataObject", page.CurrentSelectionIdentifier);
            // The point lies inside the Done node, converted to screen coordinates as drag events
            // expect.
            Point at = tree.PointToScreen(new Point(done.Bounds.X + 5, done.Bounds.Y + 5));
            effect = Drag(main, "masterTreeView_DragOver", data, at);
            Drag(main, "masterTreeView_DragDrop", data, at);
            // The list is read again after the drop, expecting the moved messages to be gone.
            left = messages.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

            MSTextBox quickSearch = (MSTextBox)Field(main, "quickSearchTextBox");
            quickSearch.Text = "offer";
            ((MSButton)Field(main, "quickSearchButton")).PerformClick();
            // Sub-item 4 is expected to hold each result's folder.
            found = ServerClientWindowTests.Find<ListView>(ServerClientWindowTests.Find<PageFolderView>(main)).Items.Cast<ListViewItem>()
                .Select(i => i.Text + " in " + i.SubItems[4].Text).ToArray();
            // A "1:" prefix followed by a message ID is expected to open that message in
            // MessageInspectorDialog. The dialog callback presses Esc, which must be handled and
            // is recorded in escaped.
            quickSearch.Text = "1:" + intf.MessageList("admin/Done")[0].MessageID;
            ((MSButton)Field(main, "quickSearchButton")).PerformClick();
        }, out string[] dialogsShown, dialog => dialog is MessageInspectorDialog && (escaped = PressEscape(dialog)));

        Assert.Equal(new[] { "Offer one", "Offer two", "Invoice" }, listed);
        Assert.Equal(DragDropEffects.Move, effect);
        Assert.Equal(new[] { "Invoice" }, left);
        Assert.Equal(new[] { "Offer one in admin/Done", "Offer two in admin/Done" }, found);
        Assert.Equal(new[] { "MessageInspectorDialog" }, dialogsShown);
        Assert.True(escaped);
    }
}
