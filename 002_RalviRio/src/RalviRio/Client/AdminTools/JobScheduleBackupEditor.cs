using System.IO;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// A backup of the archive into a directory of the server.
    /// </summary>
    internal sealed class JobScheduleBackupEditor : JobScheduleParameterJobEditor
    {
        public JobScheduleBackupEditor()
            : base("Target directory:", CommandLineTools.JobCommand.CreateBackup, "target")
        {
        }

        public override bool CheckValidity()
        {
            return base.CheckValidity() && Check(Path.IsPathRooted(Value), SR.JobSchedulerDlgInvalidTargetDirectory);
        }
    }
}
