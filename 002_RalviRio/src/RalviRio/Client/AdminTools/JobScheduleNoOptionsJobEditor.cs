using RalviRio.Common.Types;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// A job whose command takes no parameters: the command stays as it is.
    /// </summary>
    internal class JobScheduleNoOptionsJobEditor : JobScheduleJobEditor
    {
        private string _action;

        protected override string GetAction()
        {
            return _action;
        }

        protected override void SetFields(ScheduledJob job)
        {
            _action = job.Action;
        }
    }
}
