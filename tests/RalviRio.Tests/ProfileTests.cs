/*
 * Integration tests for the client's archive profiles, run against a server fixture shared by the
 * class. Mail is written as files under a temporary directory; a connector's profile is created,
 * named, configured through its settings and saved; its worker is run to completion. The tests
 * then check the server's folders, message lists, worker results and profile list, or the files an
 * export wrote. Mbox parsing through MailFiles is also tested directly. Each server test first
 * calls ChangeDefaultPassword so it can log on as admin with NewAdminPassword.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using RalviRio.Client.Profiles;
using RalviRio.Common.Types;
using RalviRio.Common.WorkerFramework;
using Xunit;

public class ProfileTests : IClassFixture<ArchiveServerFixture>, IDisposable
{
    private readonly ArchiveServerFixture archive;
    /// <summary>
    /// This directory belongs to the test instance, unlike the fixture. Dispose removes it only if
    /// a test created it.
    /// </summary>
    private readonly string files = Path.Combine(Path.GetTempPath(), "ralvirio-mail-" + Guid.NewGuid().ToString("N"));

    public ProfileTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    public void Dispose()
    {
        if (Directory.Exists(files))
            Directory.Delete(files, true);
    }

    internal static string Mail(string subject)
    {
        // The body repeats the subject, so each message has different content. Tests compare
        // archived or exported text with this exact CRLF string, so any change to the bytes in
        // storage would fail them.
        return "From: a@example.org\r\nTo: b@example.org\r\nSubject: " + subject + "\r\nDate: Mon, 7 Dec 2026 10:00:00 +0000\r\n\r\nText of " + subject + "\r\n";
    }

    private void WriteFile(string relativePath, string content)
    {
        WriteFile(files, relativePath, content);
    }

    internal static void WriteFile(string directory, string relativePath, string content)
    {
        string path = Path.Combine(directory, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // The file is written as ASCII, so the bytes ReadMbox returns decode back to exactly the
        // string that Mail built.
        File.WriteAllText(path, content, Encoding.ASCII);
    }

    /// <summary>
    /// Runs the profile's worker in the client and waits for its end.
    /// </summary>
    private static WorkerResult Run(ArchiveProfile profile)
    {
        WorkerResult result = null;
        AsyncWorker worker = profile.CreateWorker();
        using (ManualResetEvent ended = new ManualResetEvent(false))
        {
            // The handler is attached before Start, so a worker that completes at once still sets
            // the event and stores its result.
            worker.Completed += (sender, e) => { result = e.Result; ended.Set(); };
            worker.Start();
            // The wait is capped at 60 seconds; a worker that never completes fails the test
            // instead of hanging it.
            Assert.True(ended.WaitOne(TimeSpan.FromSeconds(60)));
        }
        return result;
    }

    private ServerConnection Connect(string user, string password)
    {
        ServerConnection connection = new ServerConnection(archive.Server, user, password, false, null, null);
        // The connection is logged on and initialized before it is returned; callers dispose it
        // with using.
        connection.AuthenticateAndInitialize();
        return connection;
    }

    [Fact]
    public void MboxFilesAreSplitAtTheirFromLinesAndUnquoted()
    {
        // The file holds two messages, each after a "From - " separator line. The expected result
        // shows three things: the reader splits only at separator lines; it strips the '>' from
        // ">From the start"; and it drops the blank line before the next separator.
        WriteFile("Inbox", "From - Mon Dec  7 10:00:00 2026\r\n" + Mail("one") + ">From the start\r\n\r\nFrom - Mon Dec  7 11:00:00 2026\r\n" + Mail("two") + "\r\n");

        var messages = MailFiles.ReadMbox(Path.Combine(files, "Inbox")).Select(m => Encoding.ASCII.GetString(m)).ToList();

        Assert.Equal(new[] { Mail("one") + "From the start\r\n", Mail("two") }, messages);
    }

    /// <summary>
    /// A Thunderbird profile's mail folders become archive folders of the same name, subfolders
    /// (".sbd") included; the export writes them back as .eml files, subfolders as directories;
    /// each run's result is kept, and is its profile's last result.
    /// </summary>
    [Fact]
    public void ThunderbirdFoldersAreArchivedUnderTheirNamesAndExportedAsEmailFiles()
    {
        archive.ChangeDefaultPassword();
        WriteFile("tb/Mail/Local Folders/Inbox", "From - Mon Dec  7 10:00:00 2026\r\n" + Mail("one") + "\r\nFrom - Mon Dec  7 11:00:00 2026\r\n" + Mail("two") + "\r\n");
        // The .msf file holds no mail. The assertions below expect only the two messages of the
        // Inbox mbox in admin/Inbox.
        WriteFile("tb/Mail/Local Folders/Inbox.msf", "index");
        // Work.2026 inside Inbox.sbd is expected back as an export directory named "Work.2026",
        // dot included.
        WriteFile("tb/Mail/Local Folders/Inbox.sbd/Work.2026", "From - Mon Dec  7 12:00:00 2026\r\n" + Mail("three") + "\r\n");
        using (ServerConnection admin = Connect("admin", ArchiveServerFixture.NewAdminPassword))
        {
            // 'I' creates an import profile and 'E' an export profile, as the casts here show.
            ThunderbirdImportProfile import = (ThunderbirdImportProfile)new ThunderbirdConnector().CreateProfile(new ProfileContext(admin), 'I');
            import.Name = "Thunderbird";
            import.ThunderbirdProfile = Path.Combine(files, "tb");
            import.Save();
            Assert.Equal(ManagedWorkerResultType.Succeeded, Run(import).Type);

            ExportProfile export = (ExportProfile)new EmailFilesConnector().CreateProfile(new ProfileContext(admin), 'E');
            export.Name = "Backup";
            // The override scope points the export at admin/Inbox. The assertions show that the
            // export also writes the Work.2026 subfolder.
            export.OverrideScope = new FolderExportScope(new ProfileContext(admin), "admin/Inbox");
            export.Settings["Folder"] = Path.Combine(files, "out");
            Assert.Equal(ManagedWorkerResultType.Succeeded, Run(export).Type);

            Assert.Equal(2, admin.Intf.MessageList("admin/Inbox").Length);
            // Exported file names are not checked. The contents are sorted, so the order in which
            // files were written does not matter.
            Assert.Equal(new[] { Mail("one"), Mail("two") }, Directory.GetFiles(Path.Combine(files, "out"), "*.eml").Select(File.ReadAllText).OrderBy(s => s));
            Assert.Equal(Mail("three"), File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(files, "out", "Work.2026")))));
            // The newest worker result is the export's: named Backup, with a null ProfileID (the
            // export was never saved), and counting 3 messages (two in Inbox plus one in
            // Work.2026).
            Assert.Equal(new object[] { "Backup", null, 3 }, admin.Intf.WorkerResultList().Take(1).SelectMany(r => new object[] { r.ProfileName, r.ProfileID, r.MessageCount }));
            // The saved import profile records "Succeeded" as its last result.
            Assert.Equal("Succeeded", admin.Intf.ProfileList("admin", 'I').FindByProfileID(import.ProfileID.Value, true).LastResult);
        }
    }

    /// <summary>
    /// A second run archives what its folder does not hold yet: the file added since, not again
    /// the messages of the first run.
    /// </summary>
    [Fact]
    public void AProfileRunTwiceArchivesOnlyWhatTheFolderDoesNotHold()
    {
        archive.ChangeDefaultPassword();
        WriteFile("twice/a.eml", Mail("one"));
        WriteFile("twice/b.eml", Mail("two"));
        using (ServerConnection admin = Connect("admin", ArchiveServerFixture.NewAdminPassword))
        {
            ArchiveProfile profile = new EmailFilesConnector().CreateProfile(new ProfileContext(admin), 'I');
            profile.Name = "Twice";
            profile.Settings["Folder"] = Path.Combine(files, "twice");
            profile.Save();
            Run(profile);
            // The third file is added between the two runs. The folder is named after the "twice"
            // directory.
            WriteFile("twice/c.eml", Mail("three"));
            Run(profile);

            // Three subjects rather than five show that the second run skipped the two messages it
            // had already archived.
            Assert.Equal(new[] { "one", "three", "two" }, admin.Intf.MessageList("admin/twice").Select(m => m.Subject).OrderBy(s => s));
        }
    }

    /// <summary>
    /// The .eml files of a ZIP file are archived into a folder named after it, those of its
    /// directories into subfolders.
    /// </summary>
    [Fact]
    public void ZipFileMessagesAreArchivedUnderItsNameAndDirectories()
    {
        archive.ChangeDefaultPassword();
        WriteFile("zip/one.eml", Mail("one"));
        WriteFile("zip/two.eml", Mail("two"));
        WriteFile("zip/Work/three.eml", Mail("three"));
        // The archive's entries are one.eml, two.eml and Work/three.eml; the folder is expected to
        // take the name Mail from Mail.zip.
        ZipFile.CreateFromDirectory(Path.Combine(files, "zip"), Path.Combine(files, "Mail.zip"));
        using (ServerConnection admin = Connect("admin", ArchiveServerFixture.NewAdminPassword))
        {
            ArchiveProfile profile = new ZipFileConnector().CreateProfile(new ProfileContext(admin), 'I');
            profile.Name = "ZIP";
            profile.Settings["ZipFile"] = Path.Combine(files, "Mail.zip");
            profile.Save();
            Assert.Equal(ManagedWorkerResultType.Succeeded, Run(profile).Type);

            // Only the two top-level entries land in admin/Mail; Work becomes its subfolder.
            Assert.Equal(2, admin.Intf.MessageList("admin/Mail").Length);
            Assert.Equal("three", Assert.Single(admin.Intf.MessageList("admin/Mail/Work")).Subject);
        }
    }

    /// <summary>
    /// The Thunderbird export writes the archive folder as an mbox file in the Thunderbird
    /// profile's Local Folders, its subfolder in its ".sbd" directory, as the import reads them.
    /// </summary>
    [Fact]
    public void ArchiveFoldersAreExportedAsThunderbirdMboxFiles()
    {
        archive.ChangeDefaultPassword();
        // Only the profile directory exists, so the export must create Mail/Local Folders itself.
        Directory.CreateDirectory(Path.Combine(files, "tb"));
        using (ServerConnection admin = Connect("admin", ArchiveServerFixture.NewAdminPassword))
        {
            admin.Intf.FolderCreate("admin/Sent");
            admin.Intf.FolderCreate("admin/Sent/Old");
            // The body line starting with "From" must survive the export: ReadMbox has to read it
            // back as one message with that line intact.
            admin.Intf.MessageStoreContent("admin/Sent", Encoding.ASCII.GetBytes(Mail("one") + "From the start\r\n"));
            admin.Intf.MessageStoreContent("admin/Sent/Old", Encoding.ASCII.GetBytes(Mail("two")));
            ArchiveProfile profile = new ThunderbirdConnector().CreateProfile(new ProfileContext(admin), 'E');
            profile.Name = "Thunderbird export";
            profile.Settings["ArchiveFolder"] = "admin/Sent";
            profile.Settings["ThunderbirdProfile"] = Path.Combine(files, "tb");
            profile.Save();
            Assert.Equal(ManagedWorkerResultType.Succeeded, Run(profile).Type);

            string folders = Path.Combine(files, "tb", "Mail", "Local Folders");
            Assert.Equal(Mail("one") + "From the start\r\n", Encoding.ASCII.GetString(Assert.Single(MailFiles.ReadMbox(Path.Combine(folders, "Sent")))));
            Assert.Equal(Mail("two"), Encoding.ASCII.GetString(Assert.Single(MailFiles.ReadMbox(Path.Combine(folders, "Sent.sbd", "Old")))));
        }
    }

    /// <summary>
    /// A connector whose mail is on a mail server is not in this build, and one without its
    /// directory has nothing to read: both runs fail, and the failure is the kept result.
    /// </summary>
    [Fact]
    public void ARunThatFailsKeepsItsFailureAsTheResult()
    {
        archive.ChangeDefaultPassword();
        using (ServerConnection admin = Connect("admin", ArchiveServerFixture.NewAdminPassword))
        {
            // As the summary says, the IMAP connector fails because it is not in this build. The
            // email-files profile fails because it has no Folder setting.
            foreach (ConnectorInstance connector in new ConnectorInstance[] { new ImapServerConnector(), new EmailFilesConnector() })
            {
                ArchiveProfile profile = connector.CreateProfile(new ProfileContext(admin), 'I');
                profile.Name = connector.Name;
                profile.Save();

                WorkerResult result = Run(profile);

                Assert.Equal(ManagedWorkerResultType.Failed, result.Type);
                // The kept LastResult is "Failed: " followed by the worker's error message.
                Assert.Equal("Failed: " + result.Error.Message, admin.Intf.ProfileList("admin", 'I').FindByProfileID(profile.ProfileID.Value, true).LastResult);
            }
        }
    }
}
