/*
 * Edits a job whose action is a free command line. SetFields shows the job's Action unchanged,
 * GetAction hands back the trimmed text, and validity also needs that text to be non-blank after
 * trimming.
 */
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// A job of any command line.
    /// </summary>
    internal sealed class JobScheduleCustomJobEditor : JobScheduleJobEditor
    {
        private readonly MSTextBox _command;

        public JobScheduleCustomJobEditor()
        {
            _command = AddField("Command:", new MSTextBox());
        }

        protected override string GetAction()
        {
            return _command.Text.Trim();
        }

        protected override void SetFields(ScheduledJob job)
        {
            _command.Text = job.Action;
        }

        public override bool CheckValidity()
        {
            return base.CheckValidity() && Check(_command.Text.Trim().Length > 0, SR.JobSchedulerDlgActionMissing);
        }
    }
}
