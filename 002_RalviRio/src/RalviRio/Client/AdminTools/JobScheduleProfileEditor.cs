/*
 * Edits a job that runs one profile. SetFields fills the combo with the profiles of the job's
 * owner and reselects the one whose ID equals the action's "id" parameter. GetAction writes the
 * selected profile's ID back as "id" of a RunProfile command line. SetFields therefore has to run
 * before GetAction or CheckValidity, since only it fills the list.
 */
using System.Linq;
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The run of one of the owner's profiles (of ProfileType, where it is given).
    /// </summary>
    internal sealed class JobScheduleProfileEditor : JobScheduleJobEditor
    {
        private readonly MSComboBox _profile;

        public JobScheduleProfileEditor()
        {
            _profile = AddField("Profile:", new MSComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" });
        }

        /// <summary>
        /// Whether the job's command line names a profile of the owner.
        /// </summary>
        public bool IsKnownProfile
        {
            get { return _profile.SelectedItem != null; }
        }

        protected override string GetAction()
        {
            return CommandLineTools.CreateCommandLine(CommandLineTools.JobCommand.RunProfile, "id", ((ProfileInfo)_profile.SelectedItem)?.ProfileID.ToString());
        }

        protected override void SetFields(ScheduledJob job)
        {
            _profile.Items.Clear();
            // Without a ProfileType, both the 'I' and the 'E' lists are loaded, 'I' first.
            foreach (char type in ProfileType.HasValue ? new[] { ProfileType.Value } : new[] { 'I', 'E' })
                _profile.Items.AddRange(ClientSession.Current.Intf.ProfileList(job.Owner, type).ToArray());
            string id = ArgumentParser.ExtractParameterValue(job.Action, "id");
            // When no profile has that ID, for example because "id" is missing, nothing is
            // selected and IsKnownProfile is false.
            _profile.SelectedItem = _profile.Items.Cast<ProfileInfo>().FirstOrDefault(p => p.ProfileID.ToString() == id);
        }

        public override bool CheckValidity()
        {
            // The && chain stops at the first failed check, so only one warning is shown, and
            // profile.Automatic is read only when profile is not null.
            ProfileInfo profile = (ProfileInfo)_profile.SelectedItem;
            return base.CheckValidity()
                && Check(profile != null, SR.JobSchedulerDlgMissingProfile)
                && Check(!profile.Automatic, SR.JobSchedulerDlgAutomaticProfile);
        }
    }
}
