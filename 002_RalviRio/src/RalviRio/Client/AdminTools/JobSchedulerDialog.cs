/*
 * Shows a modal dialog for creating or editing a scheduled job and returns the result through the
 * ref parameter. Show picks an action editor from the job's command line and stacks it above a
 * shared schedule editor. On OK, the Job getter combines the two editors' output. The form's icon
 * follows the recognised command.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RalviRio.Common.Types;
using RalviRio.Controls;
using RalviRio.Resources;

namespace RalviRio.Client.AdminTools;

[JobTab("job_jobs")]
internal sealed class JobSchedulerDialog : MSForm
{
	private JobScheduleScheduleEditor? scheduleEditor;
	private JobEditor? editor;
	private ScheduledJob? _job;

	private IContainer? components;
	private ResourceLocalizer localizer;
	private Panel pnlButtons;
	private MSButton btnCancel;
	private MSLabel lblTitle;
	private PictureBox picture;
	private Panel pnlTitle;
	private Panel pnlEditorHost;
	private MSButton btnOk;
	private Panel pnlScheduleHost;
	private MSButton btnHelp;

	/// <summary>
	/// Returns true only after OK and a successful read of Job. Because a null job is replaced
	/// first, a cancelled call still leaves the caller holding the new default job (daily, enabled,
	/// local time zone, owned by the current user).
	/// </summary>
	public static bool Show(IWin32Window? owner, ref ScheduledJob? job, string title, string info,
		bool showCustomEditor = false, char? profileType = null)
	{
		using var form = new JobSchedulerDialog();

		form.Text = title;
		form.lblTitle.Text = info;

		if (job == null)
		{
			job =
				new ScheduledJob
				{
						JobSchedule = new ScheduleSettings { Kind = ScheduleKind.Daily, Enabled = true, TimeZoneID = TimeZoneInfo.Local.Id }, Owner = ClientSession.Current.UserName
				};
		}

		// The editor must be assigned before form.Job, because the Job setter calls
		// SetImageFromJob, and that reads editor.ProfileType for RunProfile jobs.
		form.editor = GetEditorFromJob(job, showCustomEditor, profileType);

		form.editor.Job = job;
		form.Job = job;

		var editorControl = (Control)form.editor;
		editorControl.Dock = DockStyle.Fill;

		// Grows the form so the editor fits at its own height. For example, a 200-pixel editor in
		// the 136-pixel host adds 64 pixels.
		form.Height += editorControl.Height - form.pnlEditorHost.Height;
		form.pnlEditorHost.Controls.Add(editorControl);

		form.scheduleEditor = new JobScheduleScheduleEditor();
		form.scheduleEditor.Job = job;
		form.scheduleEditor.Dock = DockStyle.Fill;

		form.pnlScheduleHost.Controls.Add(form.scheduleEditor);

		// If reading Job throws, the error is shown and the dialog opens again with the user's
		// input still in place. Only a non-OK close leaves the loop without a result.
		while (true)
		{
			if (form.ShowDialog(owner) != DialogResult.OK)
			{
				return false;
			}

			try
			{
				job = form.Job;
				break;
			}
			catch (Exception exception)
			{
				ConfirmationBox.Exception(owner, exception);
			}
		}

		return true;
	}

	/// <summary>
	/// Falls back to the custom editor when it is forced, when the command line fails validation,
	/// or when the command is not handled. A given profileType is applied to whichever editor is
	/// chosen.
	/// </summary>
	private static JobEditor GetEditorFromJob(ScheduledJob job, bool showCustomEditor, char? profileType)
	{
		JobEditor jobEditor;

		if (showCustomEditor)
		{
			jobEditor = new JobScheduleCustomJobEditor();
		}
		else if (!CommandLineTools.ValidateCommandLine(job.Action))
		{
			jobEditor = new JobScheduleCustomJobEditor();
		}
		else
		{
			switch (CommandLineTools.ExtractValidatedCommandFromCommandLine(job.Action))
			{
				case CommandLineTools.JobCommand.CreateBackup:
					jobEditor = new JobScheduleBackupEditor();
					break;

				case CommandLineTools.JobCommand.RunProfile:
					var profileCheck = new JobScheduleProfileEditor();
					jobEditor = new JobScheduleProfileEditor();

					// The known-profile check runs only when no profile type was passed. An
					// unknown profile id triggers a warning and switches to the custom editor.
					if (!profileType.HasValue)
					{
						profileCheck.Job = job;
						if (!profileCheck.IsKnownProfile)
						{
							var profileID = ArgumentParser.ExtractParameterValue(job.Action, "id");
							ConfirmationBox.Warning(null, SR.JobSchedulerDlgWarningNonExistingProfile(profileID));
							jobEditor = new JobScheduleCustomJobEditor();
						}
					}

					break;

				case CommandLineTools.JobCommand.VerifyStores:
					jobEditor = new JobScheduleVerifyStoresEditor();
					break;

				case CommandLineTools.JobCommand.MaintainFileSystemDatabases:
				case CommandLineTools.JobCommand.RebuildSelectedStoreIndexes:
				case CommandLineTools.JobCommand.DirectorySync:
				case CommandLineTools.JobCommand.ProcessRetentionPolicies:
					jobEditor = new JobScheduleNoOptionsJobEditor();
					break;

				case CommandLineTools.JobCommand.SendStatusReport:
					jobEditor = new JobScheduleStatusReportEditor();
					break;

				default:
					jobEditor = new JobScheduleCustomJobEditor();
					break;
			}
		}

		if (profileType.HasValue)
		{
			jobEditor.ProfileType = profileType;
		}

		return jobEditor;
	}

	private void SetImageFromJob(ScheduledJob job)
	{
		switch (CommandLineTools.ExtractValidatedCommandFromCommandLine(job.Action))
		{
			case CommandLineTools.JobCommand.CreateBackup:
				picture.Image = Icons.Backup48;
				break;

			case CommandLineTools.JobCommand.MaintainFileSystemDatabases:
				picture.Image = Icons.DataGear48;
				break;

			case CommandLineTools.JobCommand.RebuildSelectedStoreIndexes:
				picture.Image = Icons.RebuildIndex48;
				break;

			case CommandLineTools.JobCommand.VerifyStores:
				picture.Image = Icons.DataVerify48;
				break;

			case CommandLineTools.JobCommand.RunProfile:
				if (editor != null && editor.ProfileType.HasValue)
				{
					// 'E' selects the export icon. Any other profile type selects the import icon,
					// and a missing type falls back to the clock.
					if (editor.ProfileType.Value == 'E')
					{
						picture.Image = Icons.Export48;
					}
					else
					{
						picture.Image = Icons.Import48;
					}
				}
				else
				{
					picture.Image = Icons.Clock48;
				}

				break;

			case CommandLineTools.JobCommand.DirectorySync:
				picture.Image = Icons.DirectorySync48;
				break;

			case CommandLineTools.JobCommand.SendStatusReport:
				picture.Image = Icons.StatusReport48;
				break;

			case CommandLineTools.JobCommand.ProcessRetentionPolicies:
				picture.Image = Icons.SymbolParagraph48;
				break;

			default:
				picture.Image = Icons.Clock48;
				break;
		}
	}

	public JobSchedulerDialog()
	{
		InitializeComponent();
		localizer.Execute(GetType().Assembly);
		_ = TestHooks.__UISelfTestContext;
	}

	/// <summary>
	/// Each read rebuilds the job from the editor's Job and then overwrites its schedule with the
	/// schedule editor's. Either step may throw, and Show catches that.
	/// </summary>
	public ScheduledJob Job
	{
		get
		{
			_job = editor!.Job;
			_job.JobSchedule = scheduleEditor!.Schedule;
			return _job;
		}
		set
		{
			_job = value;
			SetImageFromJob(_job);
		}
	}

	private void btnOk_Click(object sender, EventArgs e)
	{
		// The short-circuit means the schedule editor is validated only after the job editor
		// passes. If validation fails, the dialog stays open.
		if (editor!.CheckValidity() && scheduleEditor!.CheckValidity())
		{
			DialogResult = DialogResult.OK;
		}
	}

	private void btnHelp_Click(object sender, EventArgs e) => HelpService.ProcessHelpRequest(this);

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// The docked heights add up to the client height: 68 title, 136 editor, 227 schedule and 45
	/// buttons make 476. The editor host is added first so that it fills whatever space the other
	/// panels leave.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		localizer = new ResourceLocalizer(components);
		pnlButtons = new Panel();
		btnHelp = new MSButton();
		btnOk = new MSButton();
		btnCancel = new MSButton();
		lblTitle = new MSLabel();
		pnlTitle = new Panel();
		picture = new PictureBox();
		pnlEditorHost = new Panel();
		pnlScheduleHost = new Panel();
		((ISupportInitialize)localizer).BeginInit();
		pnlButtons.SuspendLayout();
		pnlTitle.SuspendLayout();
		((ISupportInitialize)picture).BeginInit();
		SuspendLayout();

		// localizer
		localizer.ResourcePrefix = "JobSchedulerDialog_";
		localizer.ResourceSource = "RalviRio.Client.AdminTools.UI";

		// pnlButtons
		pnlButtons.Controls.Add(btnHelp);
		pnlButtons.Controls.Add(btnOk);
		pnlButtons.Controls.Add(btnCancel);
		pnlButtons.Dock = DockStyle.Bottom;
		pnlButtons.Location = new Point(0, 431);
		pnlButtons.Name = "pnlButtons";
		localizer.SetPropertyName(pnlButtons, "");
		localizer.SetResourceName(pnlButtons, "");
		pnlButtons.Size = new Size(468, 45);
		pnlButtons.TabIndex = 9;

		// btnHelp
		btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		btnHelp.Location = new Point(376, 10);
		btnHelp.Name = "btnHelp";
		localizer.SetPropertyName(btnHelp, "");
		localizer.SetResourceName(btnHelp, "JobHelp");
		btnHelp.Size = new Size(80, 23);
		btnHelp.TabIndex = 6;
		btnHelp.Click += btnHelp_Click;

		// btnOk
		btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		btnOk.Location = new Point(204, 10);
		btnOk.Name = "btnOk";
		localizer.SetPropertyName(btnOk, "");
		localizer.SetResourceName(btnOk, "JobOK");
		btnOk.Size = new Size(80, 23);
		btnOk.TabIndex = 0;
		btnOk.Click += btnOk_Click;

		// btnCancel
		btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		btnCancel.DialogResult = DialogResult.Cancel;
		btnCancel.Location = new Point(290, 10);
		btnCancel.Name = "btnCancel";
		localizer.SetPropertyName(btnCancel, "");
		localizer.SetResourceName(btnCancel, "JobCancel");
		btnCancel.Size = new Size(80, 23);
		btnCancel.TabIndex = 1;

		// lblTitle
		lblTitle.AutoSize = true;
		lblTitle.Font = new Font("Tahoma", 13f, FontStyle.Bold);
		lblTitle.Location = new Point(77, 18);
		lblTitle.Name = "lblTitle";
		localizer.SetPropertyName(lblTitle, "");
		localizer.SetResourceName(lblTitle, "");
		lblTitle.Size = new Size(65, 22);
		lblTitle.TabIndex = 20;
		lblTitle.Text = "[Title]";

		// pnlTitle
		pnlTitle.Controls.Add(picture);
		pnlTitle.Controls.Add(lblTitle);
		pnlTitle.Dock = DockStyle.Top;
		pnlTitle.Location = new Point(0, 0);
		pnlTitle.Name = "pnlTitle";
		localizer.SetPropertyName(pnlTitle, "");
		localizer.SetResourceName(pnlTitle, "");
		pnlTitle.Size = new Size(468, 68);
		pnlTitle.TabIndex = 49;

		// picture
		picture.Image = Icons.Clock48;
		picture.Location = new Point(13, 13);
		picture.Name = "picture";
		localizer.SetPropertyName(picture, "");
		localizer.SetResourceName(picture, "");
		picture.Size = new Size(48, 48);
		picture.SizeMode = PictureBoxSizeMode.Zoom;
		picture.TabIndex = 19;
		picture.TabStop = false;

		// pnlEditorHost
		pnlEditorHost.Dock = DockStyle.Fill;
		pnlEditorHost.Location = new Point(0, 68);
		pnlEditorHost.Name = "pnlEditorHost";
		localizer.SetPropertyName(pnlEditorHost, "");
		localizer.SetResourceName(pnlEditorHost, "");
		pnlEditorHost.Size = new Size(468, 136);
		pnlEditorHost.TabIndex = 0;

		// pnlScheduleHost
		pnlScheduleHost.Dock = DockStyle.Bottom;
		pnlScheduleHost.Location = new Point(0, 204);
		pnlScheduleHost.Name = "pnlScheduleHost";
		localizer.SetPropertyName(pnlScheduleHost, "");
		localizer.SetResourceName(pnlScheduleHost, "");
		pnlScheduleHost.Size = new Size(468, 227);
		pnlScheduleHost.TabIndex = 1;

		// JobSchedulerDialog
		AcceptButton = btnOk;
		AutoScaleDimensions = new SizeF(96f, 96f);
		AutoScaleMode = AutoScaleMode.Dpi;
		BackColor = SystemColors.Control;
		CancelButton = btnCancel;
		ClientSize = new Size(468, 476);
		Controls.Add(pnlEditorHost);
		Controls.Add(pnlScheduleHost);
		Controls.Add(pnlButtons);
		Controls.Add(pnlTitle);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "JobSchedulerDialog";
		localizer.SetPropertyName(this, "");
		localizer.SetResourceName(this, "");
		ShowIcon = false;
		ShowInTaskbar = false;
		SizeGripStyle = SizeGripStyle.Hide;
		StartPosition = FormStartPosition.CenterParent;
		Text = "[Title]";
		((ISupportInitialize)localizer).EndInit();
		pnlButtons.ResumeLayout(false);
		pnlTitle.ResumeLayout(false);
		pnlTitle.PerformLayout();
		((ISupportInitialize)picture).EndInit();
		ResumeLayout(false);
	}
}
