using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The job editors of JobSchedulerDialog: the job's name over the fields of its command line,
    /// a labelled row each.
    /// </summary>
    internal abstract class JobScheduleJobEditor : MSUserControl, JobEditor
    {
        private readonly TableLayoutPanel _fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
        private readonly MSTextBox _name;
        private ScheduledJob _job;

        protected JobScheduleJobEditor()
        {
            Controls.Add(_fields);
            _name = AddField("Name:", new MSTextBox());
        }

        protected T AddField<T>(string label, T field) where T : Control
        {
            AddRow(_fields, label, field);
            Height = _fields.Controls.Count / 2 * 30 + 16;
            return field;
        }

        /// <summary>
        /// Adds the labelled field to the two columns of the table; the schedule editor's fields
        /// are laid out the same way.
        /// </summary>
        internal static void AddRow(TableLayoutPanel fields, string label, Control field)
        {
            field.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            fields.Controls.Add(new MSLabel { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            fields.Controls.Add(field);
        }

        /// <summary>
        /// Reading it writes the fields into the job.
        /// </summary>
        public ScheduledJob Job
        {
            get
            {
                _job.Name = _name.Text.Trim();
                _job.Action = GetAction();
                return _job;
            }
            set
            {
                _job = value;
                _name.Text = value.Name;
                SetFields(value);
            }
        }

        public char? ProfileType { get; set; }

        /// <summary>
        /// The command line of the fields.
        /// </summary>
        protected abstract string GetAction();

        /// <summary>
        /// Fills the fields from the job's command line.
        /// </summary>
        protected abstract void SetFields(ScheduledJob job);

        public virtual bool CheckValidity()
        {
            return Check(_name.Text.Trim().Length > 0, SR.JobSchedulerDlgNameMissing);
        }

        /// <summary>
        /// Where the condition fails, the message is shown.
        /// </summary>
        protected bool Check(bool condition, string message)
        {
            if (!condition)
                ConfirmationBox.Warning(this, message);
            return condition;
        }
    }
}
