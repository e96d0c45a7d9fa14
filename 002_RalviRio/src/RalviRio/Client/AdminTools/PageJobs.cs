/*
 * Lists the server's scheduled jobs and lets the user create, edit, rename and delete them. Each
 * row keeps its ScheduledJob in Tag. Every change is sent to the server through JobSave or
 * JobDelete, and the whole list is then reloaded from JobList, so the rows always come from the
 * server. The New menu has one item per job command, and all editing goes through
 * JobSchedulerDialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RalviRio.Common.Dialogs;
using RalviRio.Common.Types;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The server's scheduled jobs: what each does, when it occurs, its next run and last result.
    /// New jobs of each kind and changed ones are edited in JobSchedulerDialog.
    /// </summary>
    internal sealed class PageJobs : PageBase
    {
        private readonly ToolStrip _toolbar = new ToolStrip();
        private readonly ListView _jobs = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false };

        public PageJobs()
        {
            ToolStripDropDownButton miNew = new ToolStripDropDownButton("New");
            AddNewJobItem(miNew, SR.JobTitleNew, CommandLineTools.JobCommand.Custom);
            AddNewJobItem(miNew, SR.JobTitleBackup, CommandLineTools.JobCommand.CreateBackup);
            AddNewJobItem(miNew, SR.JobTitleVerify, CommandLineTools.JobCommand.VerifyStores);
            AddNewJobItem(miNew, SR.JobTitleMaintenance, CommandLineTools.JobCommand.MaintainFileSystemDatabases);
            AddNewJobItem(miNew, SR.JobTitleRebuildIndex, CommandLineTools.JobCommand.RebuildSelectedStoreIndexes);
            AddNewJobItem(miNew, SR.JobTitleDirectorySync, CommandLineTools.JobCommand.DirectorySync);
            AddNewJobItem(miNew, SR.JobTitleProcessRetentionPolicies, CommandLineTools.JobCommand.ProcessRetentionPolicies);
            AddNewJobItem(miNew, SR.JobTitleSendStatusReport, CommandLineTools.JobCommand.SendStatusReport);
            _toolbar.Items.Add(miNew);
            _toolbar.Items.Add("Edit...", null, delegate { EditJob(); });
            _toolbar.Items.Add("Rename...", null, delegate { RenameJob(); });
            _toolbar.Items.Add("Delete", null, delegate { DeleteJobs(); });
            // The column headers come from one '|'-separated resource string, 150 pixels each;
            // LoadJobs fills five cells per row in that order.
            foreach (string column in SR.JobsGridHeader.Split('|'))
                _jobs.Columns.Add(column, 150);
            _jobs.ItemActivate += delegate { EditJob(); };
            Panel panel = new Panel();
            panel.Controls.Add(_jobs);
            _jobs.Dock = DockStyle.Fill;
            // The list is added before the toolbar, so WinForms docks the toolbar first and the
            // filled list takes the space left over.
            panel.Controls.Add(_toolbar);
            AddContent(panel);
        }

        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeJobs;
            LoadJobs();
        }

        private void AddNewJobItem(ToolStripDropDownButton miNew, string title, CommandLineTools.JobCommand command)
        {
            miNew.DropDownItems.Add(title, null, delegate
            {
                // A custom job is the dialog's own new job.
                ScheduledJob job = command == CommandLineTools.JobCommand.Custom ? null : ScheduledJob.Create(CommandLineTools.CreateCommandLine(command), ClientSession.Current.UserName);
                // The last argument is true only for Custom. The job is saved only when the dialog
                // returns true, as the dialog left it through ref.
                if (JobSchedulerDialog.Show(this, ref job, title, title, command == CommandLineTools.JobCommand.Custom))
                    SaveJob(job);
            });
        }

        private void LoadJobs()
        {
            _jobs.Items.Clear();
            foreach (ScheduledJob job in ClientSession.Current.Intf.JobList())
            {
                ListViewItem item = new ListViewItem(new[]
                {
                    job.Name, job.Action, SR.ResourceStrings.GetString("JobOccurs" + job.JobSchedule.Kind), NextRunText(job.JobSchedule, DateTime.Now),
                    job.LastResult ?? SR.JobLastResultNotAvailable
                });
                item.Tag = job;
                _jobs.Items.Add(item);
            }
        }

        /// <summary>
        /// The checks run in order, so a disabled schedule shows as disabled even when it is also
        /// invalid. If now is 22:00 and the next run falls at 02:00 the next day, the text is the
        /// "tomorrow" one with the culture's short time. A run two or more days ahead shows its
        /// short date.
        /// </summary>
        private static string NextRunText(ScheduleSettings schedule, DateTime now)
        {
            if (!schedule.Enabled)
                return SR.JobDisabledNoRuns;
            if (schedule.Check() != null)
                return SR.JobInvalidNoRuns;
            DateTime? next = schedule.NextRun(now);
            if (next == null)
                return SR.JobInactive;
            string time = next.Value.ToShortTimeString();
            if (next.Value.Date == now.Date)
                return SR.JobNextRunToday(time);
            if (next.Value.Date == now.Date.AddDays(1))
                return SR.JobNextRunTomorrow(time);
            return SR.JobNextRun(next.Value.ToShortDateString(), time);
        }

        private ScheduledJob[] SelectedJobs
        {
            // Empty when nothing is selected; callers take the first item or check the count.
            get { return _jobs.SelectedItems.Cast<ListViewItem>().Select(item => (ScheduledJob)item.Tag).ToArray(); }
        }

        private void SaveJob(ScheduledJob job)
        {
            // Reloading replaces every row and Tag with fresh jobs from the server, so the edited
            // object is no longer in the list.
            ClientSession.Current.Intf.JobSave(job);
            LoadJobs();
        }

        private void EditJob()
        {
            // Only the first selected job is edited, and nothing happens without a selection.
            ScheduledJob job = SelectedJobs.FirstOrDefault();
            if (job != null && JobSchedulerDialog.Show(this, ref job, job.Name, SR.JobInfoEdit))
                SaveJob(job);
        }

        private void RenameJob()
        {
            ScheduledJob job = SelectedJobs.FirstOrDefault();
            // With no job, or when InputBox returns null or a name that trims to empty, nothing is
            // changed or saved.
            string name = job == null ? null : InputBox.Show(this, SR.JobRenamePrompt, job.Name, null, null, false)?.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                job.Name = name;
                SaveJob(job);
            }
        }

        private void DeleteJobs()
        {
            ScheduledJob[] jobs = SelectedJobs;
            // One selected job is named in the prompt, while several are counted; all their IDs go
            // to the server in a single JobDelete call.
            if (jobs.Length > 0 && ConfirmationBox.ConfirmYesNo(this, jobs.Length == 1 ? SR.JobsConfirmDelete(jobs[0].Name) : SR.JobsConfirmMultipleDelete(jobs.Length)))
            {
                ClientSession.Current.Intf.JobDelete(jobs.Select(job => job.JobID).ToArray());
                LoadJobs();
            }
        }
    }
}
