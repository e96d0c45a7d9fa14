/*
 * Edits a status-report job whose one parameter, "recipients", holds e-mail addresses separated by
 * semicolons. Validity needs a name, at least one non-blank address after splitting and trimming,
 * and every address to pass IsEmailAddress. So " a@b ; ;c@d" gives two addresses and passes.
 */
using System.Linq;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The server's status report, sent to e-mail addresses separated by semicolons.
    /// </summary>
    internal sealed class JobScheduleStatusReportEditor : JobScheduleParameterJobEditor
    {
        public JobScheduleStatusReportEditor()
            : base("Recipients:", CommandLineTools.JobCommand.SendStatusReport, "recipients")
        {
        }

        public override bool CheckValidity()
        {
            string[] addresses = Value.Split(';').Select(a => a.Trim()).Where(a => a.Length > 0).ToArray();
            return base.CheckValidity()
                && Check(addresses.Length > 0, SR.JobSchedulerDlgNoEmailAddresses)
                && Check(addresses.All(PageDirectoryServices.IsEmailAddress), SR.JobSchedulerDlgInvalidEmailAddresses);
        }
    }
}
