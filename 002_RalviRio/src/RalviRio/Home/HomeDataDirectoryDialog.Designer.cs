using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using RalviRio.Common.Types;

namespace RalviRio.Home {
	public class HomeDataDirectoryDialog : RalviRio.Controls.MSForm {
		private IHomeDataDirectoryUC _uc;
		private string _path = string.Empty;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ResourceLocalizer localizer;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel pnlUserControl;
		private System.Windows.Forms.PictureBox picture;
		private RalviRio.Controls.GroupLabel lblSpacer;
		private RalviRio.Controls.MSLabel lblTitle;
		private RalviRio.Controls.GroupLabel groupLabel1;
		private RalviRio.Controls.MSComboBox cmbLanguage;
		private RalviRio.Controls.MSComboBox cmbStartMode;
		private RalviRio.Controls.MSLabel lblLanguage;
		private RalviRio.Controls.MSLabel lblStartMode;
		private RalviRio.Controls.MSButton btnOK;
		private RalviRio.Controls.MSButton btnCancel;

		public HomeDataDirectoryDialog() {
			InitializeComponent();
			localizer.Execute(this.GetType().Assembly);
		}

		public HomeDataDirectoryDialog(string path) {
			InitializeComponent();
			localizer.Execute(this.GetType().Assembly);

			_path = path;

			cmbLanguage.DataSource = CultureSetup.LanguageNames;
			cmbLanguage.Text = CultureSetup.DefaultUILanguage;
			cmbLanguage.SelectedIndexChanged += cmbLanguage_SelectedIndexChanged;

            cmbStartMode.Items.Add(SR.StartModeNormal);
            cmbStartMode.Items.Add(SR.StartModeDebug);
			cmbStartMode.Text = SR.StartModeNormal;

			System.Windows.Forms.UserControl ctrl;
			if (PortableMode.IsPortable) {
				ctrl = new HomeDataDirectoryPortableUserControl(_path);
			} else {
				ctrl = new HomeDataDirectoryUserControl(_path);
			}
			_uc = (IHomeDataDirectoryUC)ctrl;
			this.Height += ctrl.Height;
			ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
			pnlUserControl.Controls.Add(ctrl);
		}

		public string Path {
			get {
				return _uc.Path;
			}
		}

		public bool DebugStartModeSelected {
			get {
				return cmbStartMode.Text == SR.StartModeDebug;
			}
		}

		private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e) {
			CultureSetup.DefaultUILanguage = cmbLanguage.Text;
			Localize();
			if (ProductInfo.ProductType == ProductType.Home && PortableMode.IsPortable) {
				System.IO.File.WriteAllText(System.IO.Path.Combine(Core.MSEnv.AppDir, "WeltaRio.exe.uiculture"), System.Threading.Thread.CurrentThread.CurrentUICulture.Name, System.Text.Encoding.UTF8);
			} else {
                CultureSetup.WriteToRegistry();
			}
		}

		private void Localize() {
			localizer.Execute(this.GetType().Assembly);
			cmbStartMode.Items[0] = SR.StartModeNormal;
			cmbStartMode.Items[1] = SR.StartModeDebug;
			_uc.Localize();
		}

		/// <summary>
		/// Verüberlagerung von Dispose wird verwendet, um die Komponentenlistes zu bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.localizer = new ResourceLocalizer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblStartMode = new RalviRio.Controls.MSLabel();
			this.lblLanguage = new RalviRio.Controls.MSLabel();
			this.cmbStartMode = new RalviRio.Controls.MSComboBox();
			this.cmbLanguage = new RalviRio.Controls.MSComboBox();
			this.groupLabel1 = new RalviRio.Controls.GroupLabel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnOK = new RalviRio.Controls.MSButton();
			this.btnCancel = new RalviRio.Controls.MSButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lblTitle = new RalviRio.Controls.MSLabel();
			this.lblSpacer = new RalviRio.Controls.GroupLabel();
			this.picture = new System.Windows.Forms.PictureBox();
			this.pnlUserControl = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
			this.SuspendLayout();
			// 
			// localizer
			// 
			this.localizer.ResourcePrefix = "HomeDataDirectoryDialog_";
			this.localizer.ResourceSource = "RalviRio.Home.UI";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblStartMode);
			this.panel1.Controls.Add(this.lblLanguage);
			this.panel1.Controls.Add(this.cmbStartMode);
			this.panel1.Controls.Add(this.cmbLanguage);
			this.panel1.Controls.Add(this.groupLabel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 78);
			this.panel1.Name = "panel1";
			localizer.SetPropertyName(this.panel1, "");
			localizer.SetResourceName(this.panel1, "");
			this.panel1.Size = new System.Drawing.Size(525, 110);
			this.panel1.TabIndex = 51;
			// 
			// lblStartMode
			// 
			this.lblStartMode.AutoSize = true;
			this.lblStartMode.Location = new System.Drawing.Point(55, 73);
			this.lblStartMode.Name = "lblStartMode";
			localizer.SetPropertyName(this.lblStartMode, "");
			localizer.SetResourceName(this.lblStartMode, "StartMode");
			this.lblStartMode.Size = new System.Drawing.Size(73, 13);
			this.lblStartMode.TabIndex = 53;
			// 
			// lblLanguage
			// 
			this.lblLanguage.AutoSize = true;
			this.lblLanguage.Location = new System.Drawing.Point(55, 40);
			this.lblLanguage.Name = "lblLanguage";
			localizer.SetPropertyName(this.lblLanguage, "");
			localizer.SetResourceName(this.lblLanguage, "Language");
			this.lblLanguage.Size = new System.Drawing.Size(70, 13);
			this.lblLanguage.TabIndex = 52;
			// 
			// cmbStartMode
			// 
			this.cmbStartMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStartMode.FormattingEnabled = true;
			this.cmbStartMode.Location = new System.Drawing.Point(156, 70);
			this.cmbStartMode.Name = "cmbStartMode";
			localizer.SetPropertyName(this.cmbStartMode, "");
			localizer.SetResourceName(this.cmbStartMode, "");
			this.cmbStartMode.Size = new System.Drawing.Size(150, 21);
			this.cmbStartMode.TabIndex = 51;
			// 
			// cmbLanguage
			// 
			this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLanguage.FormattingEnabled = true;
			this.cmbLanguage.Location = new System.Drawing.Point(156, 37);
			this.cmbLanguage.Name = "cmbLanguage";
			localizer.SetPropertyName(this.cmbLanguage, "");
			localizer.SetResourceName(this.cmbLanguage, "");
			this.cmbLanguage.Size = new System.Drawing.Size(150, 21);
			this.cmbLanguage.TabIndex = 50;
			// 
			// groupLabel1
			// 
			this.groupLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.groupLabel1.Location = new System.Drawing.Point(55, 9);
			this.groupLabel1.Name = "groupLabel1";
			localizer.SetPropertyName(this.groupLabel1, "");
			localizer.SetResourceName(this.groupLabel1, "AdditionalSettings");
			this.groupLabel1.Size = new System.Drawing.Size(458, 22);
			this.groupLabel1.TabIndex = 49;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 188);
			this.panel2.Name = "panel2";
			localizer.SetPropertyName(this.panel2, "");
			localizer.SetResourceName(this.panel2, "");
			this.panel2.Size = new System.Drawing.Size(525, 40);
			this.panel2.TabIndex = 52;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(347, 6);
			this.btnOK.Name = "btnOK";
			localizer.SetPropertyName(this.btnOK, "");
			localizer.SetResourceName(this.btnOK, "OK");
			this.btnOK.Size = new System.Drawing.Size(80, 23);
			this.btnOK.TabIndex = 17;
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(433, 6);
			this.btnCancel.Name = "btnCancel";
			localizer.SetPropertyName(this.btnCancel, "");
			localizer.SetResourceName(this.btnCancel, "Cancel");
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.lblTitle);
			this.panel3.Controls.Add(this.lblSpacer);
			this.panel3.Controls.Add(this.picture);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			localizer.SetPropertyName(this.panel3, "");
			localizer.SetResourceName(this.panel3, "");
			this.panel3.Size = new System.Drawing.Size(525, 79);
			this.panel3.TabIndex = 53;
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(52, 17);
			this.lblTitle.Name = "lblTitle";
			localizer.SetPropertyName(this.lblTitle, "");
			localizer.SetResourceName(this.lblTitle, "Configuration");
			this.lblTitle.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.lblTitle.Size = new System.Drawing.Size(164, 22);
			this.lblTitle.TabIndex = 26;
			// 
			// lblSpacer
			// 
			this.lblSpacer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblSpacer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblSpacer.Location = new System.Drawing.Point(55, 49);
			this.lblSpacer.Name = "lblSpacer";
			localizer.SetPropertyName(this.lblSpacer, "");
			localizer.SetResourceName(this.lblSpacer, "ArchiveLocation");
			this.lblSpacer.Size = new System.Drawing.Size(458, 23);
			this.lblSpacer.TabIndex = 25;
			// 
			// picture
			// 
			this.picture.Image = global::RalviRio.Resources.Icons.RalviRioServer32;
			this.picture.Location = new System.Drawing.Point(11, 11);
			this.picture.Name = "picture";
			localizer.SetPropertyName(this.picture, "");
			localizer.SetResourceName(this.picture, "");
			this.picture.Size = new System.Drawing.Size(32, 32);
			this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picture.TabIndex = 24;
			this.picture.TabStop = false;
			// 
			// pnlUserControl
			// 
			this.pnlUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlUserControl.Location = new System.Drawing.Point(0, 79);
			this.pnlUserControl.Name = "pnlUserControl";
			localizer.SetPropertyName(this.pnlUserControl, "");
			localizer.SetResourceName(this.pnlUserControl, "");
			this.pnlUserControl.Size = new System.Drawing.Size(525, 0);
			this.pnlUserControl.TabIndex = 54;
			// 
			// HomeDataDirectoryDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(525, 228);
			this.Controls.Add(this.pnlUserControl);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "HomeDataDirectoryDialog";
			localizer.SetPropertyName(this, "");
			localizer.SetResourceName(this, "");
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RalviRio Home";
			((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
