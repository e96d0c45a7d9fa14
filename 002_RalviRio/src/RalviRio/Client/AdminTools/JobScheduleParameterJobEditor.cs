/*
 * Base for job editors whose command takes one named parameter. A subclass passes the label, the
 * command and the parameter name, and the added text box holds the value. GetAction builds the
 * command line from these and the trimmed value. SetFields pulls that parameter's value out of the
 * job's existing action, so editing keeps the same command and parameter name.
 */
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// A job of a command with one parameter, entered as text.
    /// </summary>
    internal abstract class JobScheduleParameterJobEditor : JobScheduleJobEditor
    {
        private readonly CommandLineTools.JobCommand _command;
        private readonly string _parameter;
        private readonly MSTextBox _value;

        protected JobScheduleParameterJobEditor(string label, CommandLineTools.JobCommand command, string parameter)
        {
            _command = command;
            _parameter = parameter;
            _value = AddField(label, new MSTextBox());
        }

        /// <summary>
        /// Trimmed, so blanks around the value never reach the command line or the subclasses'
        /// checks.
        /// </summary>
        protected string Value
        {
            get { return _value.Text.Trim(); }
        }

        protected override string GetAction()
        {
            return CommandLineTools.CreateCommandLine(_command, _parameter, Value);
        }

        protected override void SetFields(ScheduledJob job)
        {
            _value.Text = ArgumentParser.ExtractParameterValue(job.Action, _parameter);
        }
    }
}
