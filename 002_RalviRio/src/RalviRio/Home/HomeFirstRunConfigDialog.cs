/*
 * A fixed-size first-run dialog that shows the automatic update check and telemetry settings as
 * two checkboxes. On load it reads both settings from ClientSession.Current.Intf, and pressing
 * Finish writes both back and closes the dialog with OK. After localization, LoadUITexts resizes
 * the wrapped labels to fit their text and restacks the panels below them, so longer translated
 * text does not overlap.
 */
using System;
using System.Windows.Forms;

using RalviRio.Controls;

namespace RalviRio.Home
{
    public class HomeFirstRunConfigDialog : MSForm
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Button btnFinish;
        private Panel pnlButtons;
        private BevelLine bevelLineBottom;
        private MSLabel lblTitle;
        private ResourceLocalizer localizer;
        private MSLabel lblGreeting;
        private Panel pnlUpdateCheck;
        private MSCheckBox chkAutomaticUpdateCheck;
        private Panel pnlTelemetryHelp;
        private MSLabel lblSendTelemetryHelpCaption;
        private MSLabel lblSendTelemetryHelp;
        private Panel pnlTelemetrySetting;
        private MSCheckBox chkSendTelemetry;

        public HomeFirstRunConfigDialog()
        {
            this.InitializeComponent();
            this.localizer.Execute(this.GetType().Assembly);
            // Must come after localizer.Execute, because label heights are measured from the
            // localized text.
            this.LoadUITexts();

            // In the UI self-test context the Load handler is not attached, so the session
            // settings are neither read nor shown.
            if (TestHooks.__UISelfTestContext)
            {
                return;
            }
            this.Load += this.HomeFirstRunConfigDialog_Load;
        }

        private void LoadUITexts()
        {
            int padding = DpiScaler.Apply(20);
            int miniPadding = DpiScaler.Apply(8);

            SetLabelHeight(this.lblGreeting);
            // Each panel sits padding below the one above it; for example, a greeting at top 46
            // measured 40 high ends at 86, so the update panel moves to 86 + padding.
            this.pnlUpdateCheck.Top = GetBottom(this.lblGreeting) + padding;
            this.pnlTelemetryHelp.Top = GetBottom(this.pnlUpdateCheck) + padding;
            
            SetLabelHeight(this.lblSendTelemetryHelp);
            // The help label's bottom is in panel coordinates, so the panel ends exactly where the
            // text ends.
            this.pnlTelemetryHelp.Height = GetBottom(this.lblSendTelemetryHelp);
            this.pnlTelemetrySetting.Top = GetBottom(this.pnlTelemetryHelp) + miniPadding;
        }

        private int GetBottom(Control control)
        {
            return control.Top + control.Height;
        }

        private static void SetLabelHeight(MSLabel label)
        {
            label.Height = label.GetPreferredSize(new System.Drawing.Size(label.Width, -1)).Height;
        }

        public static DialogResult ShowFirstRunConfigDialog(IWin32Window owner)
        {
            using (HomeFirstRunConfigDialog dialog = new HomeFirstRunConfigDialog())
            {
                return dialog.ShowDialog(owner);
            }
        }

        private void HomeFirstRunConfigDialog_Load(Object sender, EventArgs e)
        {
            // A missing (null) update-check value is shown as checked.
            this.chkAutomaticUpdateCheck.Checked = ClientSession.Current.Intf.UpdateCheckGetEnabled().GetValueOrDefault(true);
            this.chkSendTelemetry.Checked = ClientSession.Current.Intf.TelemetryGetEnabled();
        }

        private void btnFinish_Click(Object sender, EventArgs e)
        {
            // Settings are written only here; closing the dialog any other way saves neither
            // setting.
            ClientSession.Current.Intf.UpdateCheckSetEnabled(this.chkAutomaticUpdateCheck.Checked);
            ClientSession.Current.Intf.TelemetrySetEnabled(this.chkSendTelemetry.Checked);

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new PictureBox();
            this.btnFinish = new Button();
            this.pnlButtons = new Panel();
            this.bevelLineBottom = new BevelLine();
            this.lblTitle = new MSLabel();
            this.localizer = new ResourceLocalizer(this.components);
            this.lblGreeting = new MSLabel();
            this.pnlUpdateCheck = new Panel();
            this.chkAutomaticUpdateCheck = new MSCheckBox();
            this.pnlTelemetryHelp = new Panel();
            this.lblSendTelemetryHelpCaption = new MSLabel();
            this.lblSendTelemetryHelp = new MSLabel();
            this.pnlTelemetrySetting = new Panel();
            this.chkSendTelemetry = new MSCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            this.pnlUpdateCheck.SuspendLayout();
            this.pnlTelemetryHelp.SuspendLayout();
            this.pnlTelemetrySetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = RalviRio.Resources.Images.SetupWizard;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.localizer.SetPropertyName(this.pictureBox1, "");
            this.localizer.SetResourceName(this.pictureBox1, "");
            this.pictureBox1.Size = new System.Drawing.Size(158, 303);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFinish.Location = new System.Drawing.Point(404, 12);
            this.btnFinish.Name = "btnFinish";
            this.localizer.SetPropertyName(this.btnFinish, "");
            this.localizer.SetResourceName(this.btnFinish, "Finish");
            this.btnFinish.Size = new System.Drawing.Size(81, 23);
            this.btnFinish.TabIndex = 1;
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new EventHandler(this.btnFinish_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pnlButtons.Controls.Add(this.btnFinish);
            this.pnlButtons.Controls.Add(this.bevelLineBottom);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 302);
            this.pnlButtons.Name = "pnlButtons";
            this.localizer.SetPropertyName(this.pnlButtons, "");
            this.localizer.SetResourceName(this.pnlButtons, "");
            this.pnlButtons.Size = new System.Drawing.Size(497, 47);
            this.pnlButtons.TabIndex = 0;
            // 
            // bevelLineBottom
            // 
            this.bevelLineBottom.Dock = DockStyle.Top;
            this.bevelLineBottom.Location = new System.Drawing.Point(0, 0);
            this.bevelLineBottom.Name = "bevelLineBottom";
            this.localizer.SetPropertyName(this.bevelLineBottom, "");
            this.localizer.SetResourceName(this.bevelLineBottom, "");
            this.bevelLineBottom.Size = new System.Drawing.Size(497, 12);
            this.bevelLineBottom.TabIndex = 0;
            this.bevelLineBottom.TabStop = false;
            this.bevelLineBottom.Text = "bevelLine1";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(164, 9);
            this.lblTitle.Margin = new Padding(3, 0, 3, 16);
            this.lblTitle.Name = "lblTitle";
            this.localizer.SetPropertyName(this.lblTitle, "");
            this.localizer.SetResourceName(this.lblTitle, "DialogCaption");
            this.lblTitle.Size = new System.Drawing.Size(282, 21);
            this.lblTitle.TabIndex = 1;
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "HomeFirstRunConfigDialog_";
            this.localizer.ResourceSource = "RalviRio.Home.UI";
            // 
            // lblGreeting
            // 
            this.lblGreeting.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblGreeting.Location = new System.Drawing.Point(166, 46);
            this.lblGreeting.Name = "lblGreeting";
            this.localizer.SetPropertyName(this.lblGreeting, "");
            this.localizer.SetResourceName(this.lblGreeting, "Greeting");
            this.lblGreeting.Size = new System.Drawing.Size(319, 27);
            this.lblGreeting.TabIndex = 2;
            // 
            // pnlUpdateCheck
            // 
            this.pnlUpdateCheck.Controls.Add(this.chkAutomaticUpdateCheck);
            this.pnlUpdateCheck.Location = new System.Drawing.Point(159, 103);
            this.pnlUpdateCheck.Name = "pnlUpdateCheck";
            this.localizer.SetPropertyName(this.pnlUpdateCheck, "");
            this.localizer.SetResourceName(this.pnlUpdateCheck, "");
            this.pnlUpdateCheck.Size = new System.Drawing.Size(326, 22);
            this.pnlUpdateCheck.TabIndex = 3;
            // 
            // chkAutomaticUpdateCheck
            // 
            this.chkAutomaticUpdateCheck.AutoSize = true;
            this.chkAutomaticUpdateCheck.Location = new System.Drawing.Point(10, 0);
            this.chkAutomaticUpdateCheck.Margin = new Padding(3, 0, 3, 0);
            this.chkAutomaticUpdateCheck.Name = "chkAutomaticUpdateCheck";
            this.localizer.SetPropertyName(this.chkAutomaticUpdateCheck, "");
            this.localizer.SetResourceName(this.chkAutomaticUpdateCheck, "AutomaticUpdateCheck");
            this.chkAutomaticUpdateCheck.Size = new System.Drawing.Size(191, 17);
            this.chkAutomaticUpdateCheck.TabIndex = 0;
            this.chkAutomaticUpdateCheck.UseVisualStyleBackColor = true;
            // 
            // pnlTelemetryHelp
            // 
            this.pnlTelemetryHelp.Controls.Add(this.lblSendTelemetryHelpCaption);
            this.pnlTelemetryHelp.Controls.Add(this.lblSendTelemetryHelp);
            this.pnlTelemetryHelp.Location = new System.Drawing.Point(159, 131);
            this.pnlTelemetryHelp.Name = "pnlTelemetryHelp";
            this.localizer.SetPropertyName(this.pnlTelemetryHelp, "");
            this.localizer.SetResourceName(this.pnlTelemetryHelp, "");
            this.pnlTelemetryHelp.Size = new System.Drawing.Size(326, 122);
            this.pnlTelemetryHelp.TabIndex = 4;
            // 
            // lblSendTelemetryHelpCaption
            // 
            this.lblSendTelemetryHelpCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSendTelemetryHelpCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSendTelemetryHelpCaption.Location = new System.Drawing.Point(7, 0);
            this.lblSendTelemetryHelpCaption.Name = "lblSendTelemetryHelpCaption";
            this.localizer.SetPropertyName(this.lblSendTelemetryHelpCaption, "");
            this.localizer.SetResourceName(this.lblSendTelemetryHelpCaption, "SendTelemetryHelpCaption");
            this.lblSendTelemetryHelpCaption.Size = new System.Drawing.Size(320, 18);
            this.lblSendTelemetryHelpCaption.TabIndex = 0;
            // 
            // lblSendTelemetryHelp
            // 
            this.lblSendTelemetryHelp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSendTelemetryHelp.Location = new System.Drawing.Point(8, 21);
            this.lblSendTelemetryHelp.Name = "lblSendTelemetryHelp";
            this.localizer.SetPropertyName(this.lblSendTelemetryHelp, "");
            this.localizer.SetResourceName(this.lblSendTelemetryHelp, "SendTelemetryHelp");
            this.lblSendTelemetryHelp.Size = new System.Drawing.Size(318, 42);
            this.lblSendTelemetryHelp.TabIndex = 1;
            // 
            // pnlTelemetrySetting
            // 
            this.pnlTelemetrySetting.Controls.Add(this.chkSendTelemetry);
            this.pnlTelemetrySetting.Location = new System.Drawing.Point(159, 259);
            this.pnlTelemetrySetting.Name = "pnlTelemetrySetting";
            this.localizer.SetPropertyName(this.pnlTelemetrySetting, "");
            this.localizer.SetResourceName(this.pnlTelemetrySetting, "");
            this.pnlTelemetrySetting.Size = new System.Drawing.Size(326, 21);
            this.pnlTelemetrySetting.TabIndex = 5;
            // 
            // chkSendTelemetry
            // 
            this.chkSendTelemetry.AutoSize = true;
            this.chkSendTelemetry.Location = new System.Drawing.Point(10, 3);
            this.chkSendTelemetry.Margin = new Padding(3, 0, 3, 0);
            this.chkSendTelemetry.Name = "chkSendTelemetry";
            this.localizer.SetPropertyName(this.chkSendTelemetry, "");
            this.localizer.SetResourceName(this.chkSendTelemetry, "SendTelemetry");
            this.chkSendTelemetry.Size = new System.Drawing.Size(237, 17);
            this.chkSendTelemetry.TabIndex = 0;
            this.chkSendTelemetry.UseVisualStyleBackColor = true;
            // 
            // HomeFirstRunConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(497, 349);
            this.Controls.Add(this.pnlTelemetrySetting);
            this.Controls.Add(this.pnlTelemetryHelp);
            this.Controls.Add(this.pnlUpdateCheck);
            this.Controls.Add(this.lblGreeting);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HomeFirstRunConfigDialog";
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "");
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "RalviRio Home";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            this.pnlUpdateCheck.ResumeLayout(false);
            this.pnlUpdateCheck.PerformLayout();
            this.pnlTelemetryHelp.ResumeLayout(false);
            this.pnlTelemetrySetting.ResumeLayout(false);
            this.pnlTelemetrySetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
