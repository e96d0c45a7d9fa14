/*
 * Shows a modal dialog with three radio buttons and turns the checked one into a new single, multi
 * or multidrop mailbox profile whose sub type is set to MDaemon. ShowDialogEx creates and disposes
 * the dialog and returns null on cancel. The OK handler runs a config check for the multi and
 * multidrop choices before closing, and Help uses GetHelpTopicId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.ProfileWizards
{
	internal sealed class MDaemonProfileWizardDialog : RalviRio.Controls.MSForm, IHelpSource
	{
		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components;
		private RalviRio.Controls.MSButton btnOK;
		private RalviRio.Controls.MSButton btnCancel;
		private System.Windows.Forms.PictureBox picture;
		private RalviRio.Controls.MSLabel lblTitle;
		private ResourceLocalizer localizer;
		private RalviRio.Controls.MSButton btnHelp;
		private System.Windows.Forms.RadioButton rdbMailboxSingle;
		private RalviRio.Controls.MSLabel lblMailboxSingle;
		private RalviRio.Controls.MSLabel lblMailboxMultiple;
		private System.Windows.Forms.RadioButton rdbMailboxMultiple;
		private RalviRio.Controls.MSLabel lblMailboxMultidrop;
		private System.Windows.Forms.RadioButton rdbMailboxMultidrop;

		public MDaemonProfileWizardDialog()
		{
			InitializeComponent();

			// Must follow InitializeComponent, which creates the localizer and assigns its
			// resource names.
			localizer.Execute(this.GetType().Assembly);

			picture.Image = ImageCache.Load("MDaemon", 48);
		}

		public static ArchiveProfile ShowDialogEx(IWin32Window owner)
		{
			using (var dialog = new MDaemonProfileWizardDialog())
			{
				// The Cancel button and the Escape key, through CancelButton, both end here with
				// null.
				if (dialog.ShowDialog(owner) != DialogResult.OK)
				{
					return null;
				}

				if (dialog.rdbMailboxSingle.Checked)
				{
					return new SingleMailboxProfile(new ProfileContext(ClientSession.Current))
					{
						SubType = SingleMailboxProfile.SingleMailboxProfileSubType.MDaemon
					};
				}

				if (dialog.rdbMailboxMultiple.Checked)
				{
					return new MultiMailboxProfile(new ProfileContext(ClientSession.Current))
					{
						SubType = MultiMailboxProfile.MultiMailboxProfileSubType.MDaemon
					};
				}

				if (dialog.rdbMailboxMultidrop.Checked)
				{
					return new MultidropMailboxProfile(new ProfileContext(ClientSession.Current))
					{
						SubType = MultidropMailboxProfile.MultidropMailboxProfileSubType.MDaemon
					};
				}

				// Reached only if no button is checked; rdbMailboxSingle starts checked.
				return null;
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			HelpService.ProcessHelpRequest(this);
		}

		public string GetHelpTopicId()
		{
			return "arch_mdaemon";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// For the two multi choices, the checked button's text is passed as the title. A
			// failed check returns without setting DialogResult, so the dialog stays open.
			if (rdbMailboxMultiple.Checked || rdbMailboxMultidrop.Checked)
			{
				var title = rdbMailboxMultiple.Checked ? rdbMailboxMultiple.Text : rdbMailboxMultidrop.Text;
				if (!ProfileConfigValidator.CheckConfig(this, title))
				{
					return;
				}
			}

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnOK = new RalviRio.Controls.MSButton();
			this.btnCancel = new RalviRio.Controls.MSButton();
			this.picture = new System.Windows.Forms.PictureBox();
			this.lblTitle = new RalviRio.Controls.MSLabel();
			this.localizer = new ResourceLocalizer(this.components);
			this.btnHelp = new RalviRio.Controls.MSButton();
			this.rdbMailboxSingle = new System.Windows.Forms.RadioButton();
			this.lblMailboxSingle = new RalviRio.Controls.MSLabel();
			this.lblMailboxMultiple = new RalviRio.Controls.MSLabel();
			this.rdbMailboxMultiple = new System.Windows.Forms.RadioButton();
			this.lblMailboxMultidrop = new RalviRio.Controls.MSLabel();
			this.rdbMailboxMultidrop = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
			this.SuspendLayout();
			//
			// btnOK
			//
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(186, 247);
			this.btnOK.Name = "btnOK";
			this.localizer.SetPropertyName(this.btnOK, "");
			this.localizer.SetResourceName(this.btnOK, "OK");
			this.btnOK.Size = new System.Drawing.Size(80, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(272, 247);
			this.btnCancel.Name = "btnCancel";
			this.localizer.SetPropertyName(this.btnCancel, "");
			this.localizer.SetResourceName(this.btnCancel, "Cancel");
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 4;
			//
			// picture
			//
			this.picture.Location = new System.Drawing.Point(13, 13);
			this.picture.Name = "picture";
			this.localizer.SetPropertyName(this.picture, "");
			this.localizer.SetResourceName(this.picture, "");
			this.picture.Size = new System.Drawing.Size(48, 48);
			this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picture.TabIndex = 13;
			this.picture.TabStop = false;
			//
			// lblTitle
			//
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(81, 18);
			this.lblTitle.Name = "lblTitle";
			this.localizer.SetPropertyName(this.lblTitle, "");
			this.localizer.SetResourceName(this.lblTitle, "Title");
			this.lblTitle.Size = new System.Drawing.Size(79, 22);
			this.lblTitle.TabIndex = 14;
			//
			// localizer
			//
			this.localizer.ResourcePrefix = "MDaemonProfileWizardDialog_";
			this.localizer.ResourceSource = "RalviRio.Client.ProfileWizards.UI";
			//
			// btnHelp
			//
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnHelp.Location = new System.Drawing.Point(358, 247);
			this.btnHelp.Name = "btnHelp";
			this.localizer.SetPropertyName(this.btnHelp, "");
			this.localizer.SetResourceName(this.btnHelp, "Help");
			this.btnHelp.Size = new System.Drawing.Size(80, 23);
			this.btnHelp.TabIndex = 5;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			//
			// rdbMailboxSingle
			//
			this.rdbMailboxSingle.AutoSize = true;
			this.rdbMailboxSingle.Checked = true;
			this.rdbMailboxSingle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rdbMailboxSingle.Location = new System.Drawing.Point(85, 70);
			this.rdbMailboxSingle.Name = "rdbMailboxSingle";
			this.localizer.SetPropertyName(this.rdbMailboxSingle, "");
			this.localizer.SetResourceName(this.rdbMailboxSingle, "MailboxSingle");
			this.rdbMailboxSingle.Size = new System.Drawing.Size(121, 17);
			this.rdbMailboxSingle.TabIndex = 0;
			this.rdbMailboxSingle.TabStop = true;
			// 
			// lblMailboxSingle
			// 
			this.lblMailboxSingle.AutoSize = true;
			this.lblMailboxSingle.Location = new System.Drawing.Point(114, 90);
			this.lblMailboxSingle.Name = "lblMailboxSingle";
			this.localizer.SetPropertyName(this.lblMailboxSingle, "");
			this.localizer.SetResourceName(this.lblMailboxSingle, "MailboxSingleDesc");
			this.lblMailboxSingle.Size = new System.Drawing.Size(110, 13);
			this.lblMailboxSingle.TabIndex = 20;
			// 
			// lblMailboxMultiple
			// 
			this.lblMailboxMultiple.AutoSize = true;
			this.lblMailboxMultiple.Location = new System.Drawing.Point(114, 136);
			this.lblMailboxMultiple.Name = "lblMailboxMultiple";
			this.localizer.SetPropertyName(this.lblMailboxMultiple, "");
			this.localizer.SetResourceName(this.lblMailboxMultiple, "MailboxMultipleDesc");
			this.lblMailboxMultiple.Size = new System.Drawing.Size(118, 13);
			this.lblMailboxMultiple.TabIndex = 22;
			// 
			// rdbMailboxMultiple
			// 
			this.rdbMailboxMultiple.AutoSize = true;
			this.rdbMailboxMultiple.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rdbMailboxMultiple.Location = new System.Drawing.Point(85, 116);
			this.rdbMailboxMultiple.Name = "rdbMailboxMultiple";
			this.localizer.SetPropertyName(this.rdbMailboxMultiple, "");
			this.localizer.SetResourceName(this.rdbMailboxMultiple, "MailboxMultiple");
			this.rdbMailboxMultiple.Size = new System.Drawing.Size(132, 17);
			this.rdbMailboxMultiple.TabIndex = 1;
			// 
			// lblMailboxMultidrop
			// 
			this.lblMailboxMultidrop.AutoSize = true;
			this.lblMailboxMultidrop.Location = new System.Drawing.Point(114, 182);
			this.lblMailboxMultidrop.Name = "lblMailboxMultidrop";
			this.localizer.SetPropertyName(this.lblMailboxMultidrop, "");
			this.localizer.SetResourceName(this.lblMailboxMultidrop, "MailboxMultidropDesc");
			this.lblMailboxMultidrop.Size = new System.Drawing.Size(126, 13);
			this.lblMailboxMultidrop.TabIndex = 24;
			// 
			// rdbMailboxMultidrop
			// 
			this.rdbMailboxMultidrop.AutoSize = true;
			this.rdbMailboxMultidrop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rdbMailboxMultidrop.Location = new System.Drawing.Point(85, 162);
			this.rdbMailboxMultidrop.Name = "rdbMailboxMultidrop";
			this.localizer.SetPropertyName(this.rdbMailboxMultidrop, "");
			this.localizer.SetResourceName(this.rdbMailboxMultidrop, "MailboxMultidrop");
			this.rdbMailboxMultidrop.Size = new System.Drawing.Size(141, 17);
			this.rdbMailboxMultidrop.TabIndex = 2;
			// 
			// MDaemonProfileWizardDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(453, 283);
			this.Controls.Add(this.lblMailboxMultidrop);
			this.Controls.Add(this.rdbMailboxMultidrop);
			this.Controls.Add(this.lblMailboxMultiple);
			this.Controls.Add(this.rdbMailboxMultiple);
			this.Controls.Add(this.lblMailboxSingle);
			this.Controls.Add(this.rdbMailboxSingle);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.picture);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MDaemonProfileWizardDialog";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.localizer.SetPropertyName(this, "");
			this.localizer.SetResourceName(this, "Title");
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
