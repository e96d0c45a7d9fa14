/*
 * Exercises scheduled jobs in two ways: through the running client window against the shared
 * archive server fixture, and directly on the command-line and schedule rules. RunGuiWith logs on,
 * runs an action on the main window, and hands each dialog that opens to a callback that returns
 * true when it handled it. It reports the dialog type names in order through dialogsShown, and a
 * message box the callback declines still appears there. The window tests change the default admin
 * password first, copy results into locals inside the run, and assert on them once it returns.
 * JobRuleTests needs no server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalviRio;
using RalviRio.Client;
using RalviRio.Client.AdminTools;
using RalviRio.Common.Types;
using RalviRio.Controls;
using Xunit;

public class JobsPageTests : IClassFixture<ArchiveServerFixture>
{
    /// <summary>
    /// Through IClassFixture, xUnit creates one fixture and shares it with every test of this
    /// class.
    /// </summary>
    private readonly ArchiveServerFixture archive;

    public JobsPageTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    /// <summary>
    /// Searches nested controls for the OK button and throws if none is found. It is internal so
    /// the profile test can reuse it.
    /// </summary>
    internal static void ClickOk(Form dialog)
    {
        ((Button)dialog.Controls.Find("btnOk", true)[0]).PerformClick();
    }

    [Fact]
    public void ANewBackupJobIsKeptAndAWeeklyScheduleWithoutAWeekdayIsRefused()
    {
        archive.ChangeDefaultPassword();
        ScheduledJob[] jobs = null;
        string[] row = null;
        bool keptOpen = false;
        // Counts JobSchedulerDialog openings. The first opening is the new job and the second is
        // the Edit... call on it.
        int pass = 0;

        new ServerClientWindowTests(archive).RunGuiWith("admin", ArchiveServerFixture.NewAdminPassword, main =>
        {
            main.OpenPage(PageId.Jobs);
            PageJobs page = ServerClientWindowTests.Find<PageJobs>(main);
            ToolStrip toolbar = ServerClientWindowTests.Find<ToolStrip>(page);
            ((ToolStripDropDownButton)toolbar.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "New backup job").PerformClick();
            ListView list = ServerClientWindowTests.Find<ListView>(page);
            // Edit... acts on the selected row, so the job just created must be selected first.
            list.Items[0].Selected = true;
            toolbar.Items.Cast<ToolStripItem>().Single(i => i.Text == "Edit...").PerformClick();
            // The job list is read only after both dialogs have closed, so it holds the edited
            // job.
            jobs = ClientSession.Current.Intf.JobList();
            row = list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }, out string[] dialogsShown, dialog =>
        {
            if (!(dialog is JobSchedulerDialog))
                return false;
            // The post-increment means only the first call sees 0 and fills in the new job.
            if (pass++ == 0)
            {
                // By position, boxes[0] is the job name and boxes[1] is the backup target, which
                // contains a space so that quoting is tested.
                MSTextBox[] boxes = ServerClientWindowTests.FindAll<MSTextBox>(dialog).ToArray();
                boxes[0].Text = "Nightly backup";
                boxes[1].Text = "/srv/my backups";
                // The last picker holds the time. Checked must be set, or the time counts as
                // unset.
                DateTimePicker time = ServerClientWindowTests.FindAll<DateTimePicker>(dialog).Last();
                time.Value = DateTime.Today.AddHours(2);
                time.Checked = true;
                ClickOk(dialog);
                return true;
            }
            // The combo index is the enum value. OK with Weekly and no weekday must be refused,
            // which leaves DialogResult at None and shows the MessageBoxForm expected third.
            ServerClientWindowTests.FindAll<MSComboBox>(dialog).First().SelectedIndex = (int)ScheduleKind.Weekly;
            ClickOk(dialog);
            keptOpen = dialog.DialogResult == DialogResult.None;
            // The weekday boxes carry their DayOfWeek in Tag. Equals compares the boxed enum.
            ServerClientWindowTests.FindAll<MSCheckBox>(dialog).Single(c => DayOfWeek.Monday.Equals(c.Tag)).Checked = true;
            ClickOk(dialog);
            return true;
        });

        Assert.Equal(new[] { "JobSchedulerDialog", "JobSchedulerDialog", "MessageBoxForm" }, dialogsShown);
        Assert.True(keptOpen);
        ScheduledJob job = Assert.Single(jobs);
        // The target is quoted because of its space.
        Assert.Equal("create-backup --target=\"/srv/my backups\"", job.Action);
        Assert.Equal(new[] { DayOfWeek.Monday }, job.JobSchedule.Days);
        Assert.Equal(2, job.JobSchedule.Time.Value.Hour);
        // Columns 0 to 2 are name, action and kind. Column 3 is not checked.
        Assert.Equal(new[] { "Nightly backup", job.Action, "Weekly" }, row.Take(3));
        Assert.Equal("Not available", row[4]);
    }
}

public class ProfileScheduledTaskTests : IClassFixture<ArchiveServerFixture>
{
    private readonly ArchiveServerFixture archive;

    public ProfileScheduledTaskTests(ArchiveServerFixture archive)
    {
        this.archive = archive;
    }

    [Fact]
    public void AScheduledTaskMadeOnTheArchivePageRunsTheSelectedProfile()
    {
        archive.ChangeDefaultPassword();
        ArchiveProfile profile = null;
        ScheduledJob[] jobs = null;

        new ServerClientWindowTests(archive).RunGuiWith("admin", ArchiveServerFixture.NewAdminPassword, main =>
        {
            // The profile is saved before the Archive page opens, so that the page can list it as
            // row 0.
            profile = new EmailFilesConnector().CreateProfile(new ProfileContext(ClientSession.Current), 'I');
            profile.Name = "Mail files";
            profile.Save();
            main.OpenPage(PageId.Archive);
            PageProfiles page = ServerClientWindowTests.Find<PageProfiles>(main);
            ServerClientWindowTests.Find<ListView>(page).Items[0].Selected = true;
            // The item's text only starts with the fixed words, so it is matched by prefix.
            ServerClientWindowTests.Find<ToolStrip>(page).Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Create scheduled task on ")).PerformClick();
            jobs = ClientSession.Current.Intf.JobList();
        }, out string[] dialogsShown, dialog =>
        {
            if (!(dialog is JobSchedulerDialog))
                return false;
            // Only the time is set. The job name is expected to come from the profile.
            DateTimePicker time = ServerClientWindowTests.FindAll<DateTimePicker>(dialog).Last();
            time.Value = DateTime.Today.AddHours(1);
            time.Checked = true;
            JobsPageTests.ClickOk(dialog);
            return true;
        });

        Assert.Equal(new[] { "JobSchedulerDialog" }, dialogsShown);
        ScheduledJob job = Assert.Single(jobs);
        Assert.Equal(CommandLineTools.JobCommand.RunProfile, CommandLineTools.ExtractValidatedCommandFromCommandLine(job.Action));
        // The action line carries the profile ID as its "id" parameter.
        Assert.Equal(profile.ProfileID.ToString(), ArgumentParser.ExtractParameterValue(job.Action, "id"));
        Assert.Equal("Mail files", job.Name);
    }
}

public class JobRuleTests
{
    [Fact]
    public void AJobCommandLineIsReadWithItsQuotedParameters()
    {
        // A value with a space is written quoted, as the expected action in the window test shows,
        // and reads back unquoted.
        string backup = CommandLineTools.CreateCommandLine(CommandLineTools.JobCommand.CreateBackup, "target", "/srv/my backups");
        Assert.Equal("/srv/my backups", ArgumentParser.ExtractParameterValue(backup, "target"));
        // The single-dash, space-separated form is read as well.
        Assert.Equal("4", ArgumentParser.ExtractParameterValue("run-profile -id 4", "id"));
        // A missing parameter gives null, not an empty string.
        Assert.Null(ArgumentParser.ExtractParameterValue("run-profile", "id"));
        Assert.Equal(CommandLineTools.JobCommand.CreateBackup, CommandLineTools.ExtractValidatedCommandFromCommandLine(backup));
        // Unknown commands, unclosed quotes and no command line are custom commands.
        Assert.Equal(CommandLineTools.JobCommand.Custom, CommandLineTools.ExtractValidatedCommandFromCommandLine("backup.sh --all"));
        // An unclosed quote makes the line invalid, as does null on the next line.
        Assert.False(CommandLineTools.ValidateCommandLine("create-backup --target=\"/srv"));
        Assert.False(CommandLineTools.ValidateCommandLine(null));
    }

    [Fact]
    public void AScheduleNamesTheSettingItsKindLacks()
    {
        DateTime two = new DateTime(2024, 1, 15, 2, 0, 0);
        // Each setting lacks exactly the one field its kind needs. Check returns a resource key
        // naming the gap, or null when nothing is missing. Monthly with MonthlyWeek 1 but no Days
        // gives the week-day error, not the day error.
        string[] problems =
        {
            new ScheduleSettings { Kind = ScheduleKind.Daily }.Check(),
            new ScheduleSettings { Kind = ScheduleKind.Once, Time = two }.Check(),
            new ScheduleSettings { Kind = ScheduleKind.Weekly, Time = two }.Check(),
            new ScheduleSettings { Kind = ScheduleKind.Monthly, Time = two }.Check(),
            new ScheduleSettings { Kind = ScheduleKind.Monthly, MonthlyWeek = 1, Time = two }.Check(),
            new ScheduleSettings { Kind = ScheduleKind.Interval, Time = two }.Check()
        };

        Assert.Equal(new[] { "JobSchedulerDlgTimeMissing", "JobSchedulerDlgDateMissing", "JobSchedulerDlgDayOfWeekMissing", "JobSchedulerDlgDailyMonthlyDayMissing", "JobSchedulerDlgInvalidMonthlyWeekDaySchedule", "JobSchedulerDlgIntervalMissing" }, problems);
        // Every returned key must exist in the client's resource strings.
        Assert.All(problems, problem => Assert.NotNull(RalviRio.Client.AdminTools.SR.ResourceStrings.GetString(problem)));
        Assert.Null(new ScheduleSettings { Kind = ScheduleKind.Daily, Time = two }.Check());
    }

    [Fact]
    public void TheNextRunFollowsTheSchedule()
    {
        // Monday, 15 January 2024, 03:00; the runs are at 02:00.
        DateTime now = new DateTime(2024, 1, 15, 3, 0, 0);
        // One number fills Date (a day of January), MonthDay and IntervalMinutes alike, and each
        // kind reads only its own field. For example, Once with 20 runs on 20 January at 02:00.
        Func<ScheduleKind, DayOfWeek[], int, int, DateTime?> next = (kind, days, monthlyWeek, number) => new ScheduleSettings
        {
            Kind = kind, Enabled = true, Date = new DateTime(2024, 1, 1).AddDays(number - 1), Time = now.Date.AddHours(2), Days = days, MonthlyWeek = monthlyWeek, MonthDay = number, IntervalMinutes = number
        }.NextRun(now);
        DayOfWeek[] none = new DayOfWeek[0];

        // 02:00 today has passed at 03:00, so the next run is tomorrow.
        Assert.Equal(new DateTime(2024, 1, 16, 2, 0, 0), next(ScheduleKind.Daily, none, 0, 1));
        // Today is Monday but already past 02:00, so the next run is the following Monday.
        Assert.Equal(new DateTime(2024, 1, 22, 2, 0, 0), next(ScheduleKind.Weekly, new[] { DayOfWeek.Monday }, 0, 1));
        Assert.Equal(new DateTime(2024, 1, 17, 2, 0, 0), next(ScheduleKind.Weekly, new[] { DayOfWeek.Wednesday }, 0, 1));
        // MonthDay 31 falls later this month.
        Assert.Equal(new DateTime(2024, 1, 31, 2, 0, 0), next(ScheduleKind.Monthly, none, 0, 31));
        // January's second Tuesday, the 9th, is past, and February's Tuesdays are the 6th and
        // 13th, so the run is on the 13th.
        Assert.Equal(new DateTime(2024, 2, 13, 2, 0, 0), next(ScheduleKind.Monthly, new[] { DayOfWeek.Tuesday }, 2, 1));
        // January 2024 has four Fridays (5, 12, 19, 26). Week 5 yields the 26th, the last one.
        Assert.Equal(new DateTime(2024, 1, 26, 2, 0, 0), next(ScheduleKind.Monthly, new[] { DayOfWeek.Friday }, 5, 1));
        // Counting from 02:00 in 90-minute steps gives 03:30, the first step after 03:00.
        Assert.Equal(new DateTime(2024, 1, 15, 3, 30, 0), next(ScheduleKind.Interval, none, 0, 90));
        Assert.Equal(new DateTime(2024, 1, 20, 2, 0, 0), next(ScheduleKind.Once, none, 0, 20));
        // A one-off run at 02:00 today has passed, so there is no next run.
        Assert.Null(next(ScheduleKind.Once, none, 0, 15));
        // The 31st is missed by February: the run after January's is in March.
        Assert.Equal(new DateTime(2024, 3, 31, 2, 0, 0), new ScheduleSettings { Kind = ScheduleKind.Monthly, Enabled = true, Time = now.Date.AddHours(2), MonthDay = 31 }.NextRun(new DateTime(2024, 2, 1)));
    }
}
