/*
 * Edits the schedule of a job in the same two-column layout as the job editors. Setting Job copies
 * the job's ScheduleSettings into the controls. Reading Schedule builds a new ScheduleSettings
 * from the controls each time, and CheckValidity checks that through ScheduleSettings.Check.
 * Changing the kind enables only the controls the kind uses, but disabled controls keep their
 * values and still go into Schedule.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The schedule of JobSchedulerDialog's job: when it occurs (ScheduleKind), at which time,
    /// on which date, weekdays or day of the month, or at which interval.
    /// </summary>
    internal sealed class JobScheduleScheduleEditor : MSUserControl
    {
        private readonly TableLayoutPanel _fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
        private readonly MSCheckBox _enabled = new MSCheckBox { Text = "Enabled", AutoSize = true };
        private readonly MSComboBox _kind = new MSComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker _date = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true };
        private readonly DateTimePicker _time = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, ShowCheckBox = true };
        private readonly FlowLayoutPanel _days = new FlowLayoutPanel { AutoSize = true };
        private readonly FlowLayoutPanel _monthly = new FlowLayoutPanel { AutoSize = true };
        private readonly MSComboBox _monthlyWeek = new MSComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// NumericUpDown keeps Value between Minimum (0 by default) and this Maximum, and throws
        /// when set outside that range; so a MonthDay above 31 in the job makes setting Job throw.
        /// </summary>
        private readonly NumericUpDown _monthDay = new NumericUpDown { Maximum = 31, Width = 50 };
        /// <summary>
        /// Same range rule as _monthDay: 0 to 100000 minutes.
        /// </summary>
        private readonly NumericUpDown _interval = new NumericUpDown { Maximum = 100000 };
        /// <summary>
        /// No control edits the time zone; it is kept from the job and handed back unchanged in
        /// Schedule.
        /// </summary>
        private string _timeZoneID;

        public JobScheduleScheduleEditor()
        {
            Controls.Add(_fields);
            // The item order is read as the ScheduleKind value, since SelectedIndex is cast to and
            // from ScheduleKind; the item at index 3 stands for whichever kind has the value 3.
            _kind.Items.AddRange(new object[] { SR.JobOccursOnce, SR.JobOccursDaily, SR.JobOccursWeekly, SR.JobOccursMonthly, SR.JobOccursInterval });
            _kind.SelectedIndexChanged += new EventHandler(kind_SelectedIndexChanged);
            // MonthlyWeek is stored as the index into these six items.
            _monthlyWeek.Items.AddRange(new object[] { SR.JobMonthlyDay, SR.JobMonthlyFirst, SR.JobMonthlySecond, SR.JobMonthlyThird, SR.JobMonthlyForth, SR.JobMonthlyLast });
            // One check box per day, in DayOfWeek order from Sunday, labelled from the current
            // culture's abbreviated day names and tagged with the DayOfWeek it reads and writes.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                _days.Controls.Add(new MSCheckBox { Text = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)day], Tag = day, AutoSize = true });
            _monthly.Controls.Add(_monthlyWeek);
            _monthly.Controls.Add(_monthDay);
            JobScheduleJobEditor.AddRow(_fields, "", _enabled);
            JobScheduleJobEditor.AddRow(_fields, "Occurs:", _kind);
            JobScheduleJobEditor.AddRow(_fields, "Date:", _date);
            JobScheduleJobEditor.AddRow(_fields, "Time:", _time);
            JobScheduleJobEditor.AddRow(_fields, "Days:", _days);
            JobScheduleJobEditor.AddRow(_fields, "Monthly:", _monthly);
            JobScheduleJobEditor.AddRow(_fields, "Every (minutes):", _interval);
        }

        public ScheduledJob Job
        {
            set
            {
                ScheduleSettings schedule = value.JobSchedule;
                _timeZoneID = schedule.TimeZoneID;
                _enabled.Checked = schedule.Enabled;
                // A change of index raises SelectedIndexChanged, which enables the controls for
                // the kind; the combo starts at -1, so the first assignment of a valid kind fires
                // it.
                _kind.SelectedIndex = (int)schedule.Kind;
                // Setting a value ticks the picker's box: the box is set after it.
                _date.Value = schedule.Date ?? DateTime.Today;
                _date.Checked = schedule.Date.HasValue;
                // A schedule without a time shows today's midnight with the picker's box unticked.
                _time.Value = schedule.Time ?? DateTime.Today;
                _time.Checked = schedule.Time.HasValue;
                foreach (CheckBox day in _days.Controls)
                    day.Checked = schedule.Days.Contains((DayOfWeek)day.Tag);
                _monthlyWeek.SelectedIndex = schedule.MonthlyWeek;
                _monthDay.Value = schedule.MonthDay;
                _interval.Value = schedule.IntervalMinutes;
            }
        }

        public ScheduleSettings Schedule
        {
            get
            {
                return new ScheduleSettings
                {
                    Kind = (ScheduleKind)_kind.SelectedIndex,
                    Enabled = _enabled.Checked,
                    TimeZoneID = _timeZoneID,
                    Date = _date.Checked ? _date.Value.Date : (DateTime?)null,
                    Time = _time.Checked ? _time.Value : (DateTime?)null,
                    Days = _days.Controls.Cast<CheckBox>().Where(c => c.Checked).Select(c => (DayOfWeek)c.Tag).ToArray(),
                    MonthlyWeek = _monthlyWeek.SelectedIndex,
                    MonthDay = (int)_monthDay.Value,
                    IntervalMinutes = (int)_interval.Value
                };
            }
        }

        public bool CheckValidity()
        {
            // Check gives null for a valid schedule; otherwise its result is used as a resource
            // name for the warning text.
            string problem = Schedule.Check();
            if (problem != null)
                ConfirmationBox.Warning(this, SR.ResourceStrings.GetString(problem));
            return problem == null;
        }

        private void kind_SelectedIndexChanged(object sender, EventArgs e)
        {
            ScheduleKind kind = (ScheduleKind)_kind.SelectedIndex;
            // Days stays enabled for Monthly as well as Weekly. Daily enables none of these four
            // controls, and the time picker is never disabled here.
            _date.Enabled = kind == ScheduleKind.Once;
            _days.Enabled = kind == ScheduleKind.Weekly || kind == ScheduleKind.Monthly;
            _monthly.Enabled = kind == ScheduleKind.Monthly;
            _interval.Enabled = kind == ScheduleKind.Interval;
        }
    }
}
