/*
 * Runs the command-line client's Program2.Main in-process against the fixture's server, with
 * Console.Out redirected into a StringWriter so its text can be checked. Run clears the static
 * exit code and the current session before each call, so one run does not affect the next. xUnit
 * calls Dispose after each test; it restores the console and closes any forms a command left open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalviRio.Common.Interfaces;
using Xunit;

public class CommandLineClientTests : IClassFixture<ArchiveServerFixture>, IDisposable
{
    private const string NewPassword = ArchiveServerFixture.NewAdminPassword;
    private readonly ArchiveServerFixture archive;
    /// <summary>
    /// The real console is taken when the test instance is constructed, before any redirection.
    /// </summary>
    private readonly TextWriter console = Console.Out;

    public CommandLineClientTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // A copy of the list is made first, because closing forms changes Application.OpenForms
        // while it is being looped over.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            form.Close();
    }

    private int Run(out string output, params string[] args)
    {
        Program3.ExitCode = 0;
        ClientSession.Current = null;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            // "cmd" is put ahead of the given arguments; the finally block still captures the
            // output when Main throws.
            return Program2.Main(new[] { "cmd" }.Concat(args).ToArray());
        }
        finally
        {
            Console.SetOut(console);
            output = writer.ToString();
        }
    }

    [Fact]
    public void RunsARegisteredCommandAgainstTheServer()
    {
        archive.ChangeDefaultPassword();

        int exitCode = Run(out string output, "-h", archive.Server, "-u", "admin", "-p", NewPassword, "-c", "x-mailbox-ui");

        // The captured output becomes the failure message.
        Assert.True(exitCode == 0, output);
        Assert.Contains("RalviRio Command Line Client", output);
        // The x-mailbox-ui command leaves exactly one form open, whose tree holds the logged-on
        // user; Dispose closes it.
        TreeView tree = Application.OpenForms.Cast<Form>().Single().Controls.OfType<TreeView>().Single();
        Assert.Equal("admin", tree.Nodes.Cast<TreeNode>().Single().Text);
    }

    [Fact]
    public void RefusesTheDefaultPasswordAWrongPasswordAndUnknownCommands()
    {
        // Puts back the default password so the client meets "admin"/"admin" and must refuse it.
        archive.ResetDefaultPassword();
        Assert.Equal(1, Run(out string refused, "-h", archive.Server, "-u", "admin", "-p", "admin", "-nologo", "-c", "x-mailbox-ui"));
        Assert.Contains("ERROR: The default admin password is not allowed", refused);
        archive.ChangeDefaultPassword();

        Assert.Equal(1, Run(out string wrong, "-h", archive.Server, "-u", "admin", "-p", "wrong", "-nologo", "-c", "x-mailbox-ui"));
        Assert.Contains("ERROR: " + new ServerLoginFailedException().Message, wrong);

        Assert.Equal(1, Run(out string unknown, "-h", archive.Server, "-u", "admin", "-p", NewPassword, "-nologo", "-c", "no-such-command"));
        Assert.Contains("ERROR: Unknown command 'no-such-command'", unknown);

        Assert.Equal(1, Run(out string none, "-h", archive.Server, "-u", "admin", "-p", NewPassword, "-nologo"));
        Assert.Contains("ERROR: No command has been specified.", none);
    }

    [Fact]
    public void WritesTheOutputToTheFileNamedWithDateAndTime()
    {
        string pattern = Path.Combine(archive.DataDirectory, "out_{DATE}_{TIME}.txt");

        // Without -nologo the banner is written first, and then the wrong password fails the
        // logon; both go to the file.
        Assert.Equal(1, Run(out string output, "-o", pattern, "-h", archive.Server, "-u", "admin", "-p", "wrong"));

        // With -o nothing reaches the console.
        Assert.Equal("", output);
        string file = Directory.GetFiles(archive.DataDirectory, "out_*.txt").Single();
        // {DATE} becomes eight digits and {TIME} six digits.
        Assert.Matches(@"out_\d{8}_\d{6}\.txt$", file);
        string text = File.ReadAllText(file);
        Assert.Contains("RalviRio Command Line Client", text);
        Assert.Contains("ERROR: ", text);
    }
}
