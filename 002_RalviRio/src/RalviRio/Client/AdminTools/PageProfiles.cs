/*
 * Lists the signed-in user's import or export profiles from the server and lets the user create,
 * edit, rename, delete, run and schedule them. Initialize must run before any toolbar action: it
 * sets the profile type, rebuilds the New menu from the wizards for that type and loads the list.
 * Each action rebuilds ArchiveProfile objects from the ProfileInfo kept in the Tag of each
 * selected row and works on them through the session's server interface. Most actions that change
 * something then reload the whole list from the server, and a worker-completed notification does
 * the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalviRio.Client.Profiles;
using RalviRio.Common.Dialogs;
using RalviRio.Common.Types;
using RalviRio.Controls;
using RalviRio.Core;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The import ('I') or export ('E') profiles of the user, by the first argument: made with the
    /// profile wizards, kept on the server, edited, renamed, deleted and run.
    /// </summary>
    internal sealed class PageProfiles : PageBase, INotifiedPage
    {
        private readonly ToolStrip _toolStrip = new ToolStrip();
        /// <summary>
        /// Its drop-down items are rebuilt on every Initialize, one per wizard, each with its
        /// wizard in Tag.
        /// </summary>
        private readonly ToolStripDropDownButton _btnNew = new ToolStripDropDownButton("New");
        /// <summary>
        /// Visible only when the session is a ServerConnection; its text, built from the server's
        /// host, is also handed to the scheduler dialog.
        /// </summary>
        private readonly ToolStripButton _btnScheduledTask = new ToolStripButton();
        private readonly ListView _profiles = new ListView();
        /// <summary>
        /// Taken from the first Initialize argument and passed to ProfileList and the scheduler
        /// dialog; 'I' picks the archive wizards and the Home run path, and any other value is
        /// treated as export.
        /// </summary>
        private char _type;

        public PageProfiles()
        {
            _toolStrip.Items.Add(_btnNew);
            // These handlers hold no state: each acts on whatever rows are selected when it is
            // clicked.
            _toolStrip.Items.Add("Edit", null, delegate { EditProfile(); });
            _toolStrip.Items.Add("Rename", null, delegate { RenameProfile(); });
            _toolStrip.Items.Add("Delete", null, delegate { DeleteProfiles(); });
            _toolStrip.Items.Add("Run", null, delegate { RunProfiles(); });
            _btnScheduledTask.Click += delegate { CreateScheduledTask(); };
            _toolStrip.Items.Add(_btnScheduledTask);
            _profiles.View = View.Details;
            _profiles.FullRowSelect = true;
            _profiles.Columns.Add("Name", 180);
            _profiles.Columns.Add("Connector", 140);
            _profiles.Columns.Add("Status", 90);
            _profiles.Columns.Add("Last result", 400);
            // Activating a row opens it in the editor, as Edit does.
            _profiles.ItemActivate += delegate { EditProfile(); };
            Panel panel = new Panel();
            panel.Controls.Add(_profiles);
            _profiles.Dock = DockStyle.Fill;
            // The tool strip is added after the list: docking is laid out from the last control
            // added, so the strip takes the top edge before the list fills the rest.
            panel.Controls.Add(_toolStrip);
            AddContent(panel);
        }

        public override void Initialize(object[] args)
        {
            // args[0] must be a boxed char; any other type throws on unboxing.
            _type = (char)args[0];
            HeadingText = _type == 'I' ? MasterTree.SR.NodeArchive : MasterTree.SR.NodeExportBackup;
            // Export wizards come from the host; for 'I' they are replaced by the wizards of every
            // archive group, flattened with SelectMany.
            IEnumerable<ExportWizard> wizards = Host.EnumExportWizards();
            if (_type == 'I')
            {
                ProfileWizardCatalog.Initialize();
                wizards = ProfileWizardCatalog.ArchiveProfileWizardGroups.SelectMany(group => group.Wizards);
            }
            // Jobs are kept and run by the archive server, which Home has not.
            ServerConnection server = ClientSession.Current as ServerConnection;
            _btnScheduledTask.Visible = server != null;
            _btnScheduledTask.Text = server == null ? null : SR.ProfMgrCreateScheduledTask(server.Host);
            // Clearing first keeps a second Initialize from adding the wizards twice.
            _btnNew.DropDownItems.Clear();
            foreach (ExportWizard wizard in wizards)
            {
                // The loop variable is a fresh one each pass, so every item runs its own wizard.
                _btnNew.DropDownItems.Add(wizard.GetDisplayName(), ImageCache.Load(wizard.GetImageKey(), 16), delegate { NewProfile(wizard); }).Tag = wizard;
            }
            LoadProfiles();
        }

        void INotifiedPage.Notify(PageNotification notificationType, object argument)
        {
            // A finished worker changes a profile's last run and result, so the list is reloaded
            // to refresh those columns.
            if (notificationType == PageNotification.WorkerCompleted)
            {
                LoadProfiles();
            }
        }

        private void LoadProfiles()
        {
            ProfileInfoList profiles = ClientSession.Current.Intf.ProfileList(ClientSession.Current.UserName, _type);
            // RunningWorkerID is not set here, so a profile shows as running only where the host's
            // post-processing fills it in.
            ProfileStatus[] statusList = profiles.Select(p => new ProfileStatus { ProfileID = p.ProfileID, LastRun = p.LastRun, LastResult = p.LastResult }).ToArray();
            Host.PostProcessProfileStatusList(statusList);
            _profiles.Items.Clear();
            // statusList was built from profiles in the same order, so index i pairs each profile
            // with its status.
            for (int i = 0; i < profiles.Count; i++)
            {
                ConnectorInstance connector = ConnectorFactory.GetConnector(profiles[i].Connector, false);
                ListViewItem item = _profiles.Items.Add(profiles[i].Name);
                item.Tag = profiles[i];
                // Where no connector is found, the raw connector name is shown.
                item.SubItems.Add(connector != null ? connector.GetDisplayName() : profiles[i].Connector);
                item.SubItems.Add(statusList[i].RunningWorkerID != null ? SR.ProfMgrStatusRunning : SR.ProfMgrStatusNotRunning);
                item.SubItems.Add(LastResultText(statusList[i]));
            }
        }

        private static string LastResultText(ProfileStatus status)
        {
            // No run yet gives the not-available text; a run today at 14:05 gives the today text
            // with the time alone; a run on any earlier day adds the date.
            if (status.LastRun == null)
            {
                return SR.ProfMgrLastResultNotAvailable;
            }
            DateTime lastRun = status.LastRun.Value;
            if (lastRun.Date == DateTime.Today)
            {
                return SR.ProfMgrLastResultToday(status.LastResult, lastRun.ToShortTimeString());
            }
            return SR.ProfMgrLastResult(status.LastResult, lastRun.ToShortDateString(), lastRun.ToShortTimeString());
        }

        private List<ArchiveProfile> SelectedProfiles()
        {
            // None selected gives an empty list; each profile gets a new ProfileContext on the
            // current session.
            return _profiles.SelectedItems.Cast<ListViewItem>().Select(item => ArchiveProfile.FromProfileInfo(new ProfileContext(ClientSession.Current), (ProfileInfo)item.Tag)).ToList();
        }

        /// <summary>
        /// The one selected profile; null, and the user told, where several are selected.
        /// </summary>
        private ArchiveProfile SelectedProfile()
        {
            List<ArchiveProfile> profiles = SelectedProfiles();
            if (profiles.Count > 1)
            {
                ConfirmationBox.Information(this, SR.ProfMgrMultipleProfilesSelected);
            }
            // None selected returns null without a message.
            return profiles.Count == 1 ? profiles[0] : null;
        }

        private void NewProfile(ExportWizard wizard)
        {
            bool showEditor;
            ArchiveProfile profile = wizard.Run(this, out showEditor);
            // A null profile from the wizard, or from the editor, ends here without saving.
            if (profile != null && showEditor)
            {
                profile = ProfileEditorDialog.ShowDialog(this, Host, profile);
            }
            if (profile != null)
            {
                // The owner is set to the user whose profiles this page lists before the profile
                // is saved.
                profile.Owner = ClientSession.Current.UserName;
                profile.Save();
                Host.SetStatusBarText(SR.ProfMgrProfileCreated(profile.Name));
                LoadProfiles();
            }
        }

        private void EditProfile()
        {
            ArchiveProfile profile = SelectedProfile();
            // A null result from the editor leaves the profile unsaved and the list untouched.
            if (profile != null && ProfileEditorDialog.ShowDialog(this, Host, profile) != null)
            {
                profile.Save();
                LoadProfiles();
            }
        }

        private void RenameProfile()
        {
            ArchiveProfile profile = SelectedProfile();
            // No selection, a cancelled prompt or a name that is blank after trimming leaves the
            // profile unchanged.
            string name = profile == null ? null : InputBox.Show(this, SR.ProfMgrRenamePrompt, profile.Name, null, null, false)?.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                profile.Name = name;
                profile.Save();
                LoadProfiles();
            }
        }

        private void DeleteProfiles()
        {
            List<ArchiveProfile> profiles = SelectedProfiles();
            // Nothing selected returns without asking; one profile is confirmed by name, several
            // by count.
            if (profiles.Count == 0 || !ConfirmationBox.Confirm(this, profiles.Count == 1 ? SR.ProfMgrConfirmDelete(profiles[0].Name) : SR.ProfMgrConfirmDeleteMultiple(profiles.Count)))
            {
                return;
            }
            foreach (ArchiveProfile profile in profiles)
            {
                // One server call per profile; an exception stops the loop and skips the reload.
                ClientSession.Current.Intf.ProfileDelete(profile.ProfileID.Value);
            }
            LoadProfiles();
        }

        /// <summary>
        /// A job on the server that runs the selected profile, on the schedule the user sets.
        /// </summary>
        private void CreateScheduledTask()
        {
            ArchiveProfile profile = SelectedProfile();
            if (profile == null)
            {
                return;
            }
            // The job's command line runs the profile by its ID and is owned by the current user.
            ScheduledJob job = ScheduledJob.Create(CommandLineTools.CreateCommandLine(CommandLineTools.JobCommand.RunProfile, "id", profile.ProfileID.ToString()), ClientSession.Current.UserName);
            job.Name = profile.Name;
            // The job is passed by ref, so the dialog may replace it; it is saved only when the
            // dialog returns true.
            if (JobSchedulerDialog.Show(this, ref job, _btnScheduledTask.Text, profile.Name, false, _type))
            {
                ClientSession.Current.Intf.JobSave(job);
            }
        }

        /// <summary>
        /// Runs the selected profiles as ExecuteHomeCommand does: in the client, or started on the
        /// server where they run on the server side, which an automatic profile is not by hand.
        /// </summary>
        private void RunProfiles()
        {
            List<ArchiveProfile> profiles = SelectedProfiles();
            // Home runs its archive profiles through its archive command, within the edition's limits.
            if (_type == 'I' && profiles.Count > 0 && ProductInfo.ProductType == ProductType.Home)
            {
                ((MainForm)Host).ExecuteHomeCommand(new[] { "archive", "--id=" + string.Join(",", profiles.Select(p => p.ProfileID)) });
                // The whole selection has gone to the Home command, for example IDs 4 and 9 as
                // --id=4,9, so the loop below does not run.
                return;
            }
            foreach (ArchiveProfile profile in profiles)
            {
                // Checked before RunOnServerSide is read below.
                profile.CheckExecutionTypeConsistency();
                if (!profile.RunOnServerSide)
                {
                    Host.RunWorker(profile.CreateWorker(), profile.ProfileID);
                }
                else if (profile.ServerSideExecution.Automatic)
                {
                    // The exception ends the loop: profiles before this one have already started,
                    // later ones do not.
                    throw new UserErrorException(SR.ProfMgrCantRunAutomaticProfile);
                }
                else
                {
                    // The server starts the run and returns a worker, which the host tracks under
                    // the profile's ID.
                    Host.RegisterRunningServerWorker(ClientSession.Current.Intf.ServerWorkerRunProfile(profile.ProfileID.Value, true, ConnectionLog.Enabled), profile.ProfileID);
                }
            }
        }
    }
}
