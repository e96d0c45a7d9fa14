/*
 * Hosts a two-page recovery wizard: the recovery-passphrase page, then the new-password page. Both
 * pages receive this form as their IRecoveryWizard, reading KeyManagement from it, writing
 * MasterKeyPassword back and calling PropertiesChanged when input changes. The OK button runs the
 * current page's ProcessPage and, by its PageResult, advances, stays, or closes with OK.
 * ShowRecovery returns the dialog result and the new password bytes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.Home
{
    [JobTab("tech_passwordprotection")]
    internal sealed partial class HomeLoginRecoveryDialog : MSForm, IRecoveryWizard
    {
        private KeyFile keyManagement;
        /// <summary>
        /// Set by the reset-password page when the new password is applied; null otherwise.
        /// </summary>
        private byte[] masterKeyPassword;
        private System.ComponentModel.IContainer components;
        private PictureBox picLoginDialogHeader;
        private MSButton btnHelp;
        private MSButton btnOK;
        private MSButton btnCancel;
        private ResourceLocalizer localizer;
        private WizardPanel wizard;

        public byte[] MasterKeyPassword
        {
            get { return masterKeyPassword; }
            set { masterKeyPassword = value; }
        }

        /// <summary>
        /// Both pages work on this one instance, so the passphrase set on the first page is on the
        /// same key file whose password the second page changes.
        /// </summary>
        public KeyFile KeyManagement
        {
            get { return keyManagement; }
        }

        /// <summary>
        /// masterKeyPassword stays null unless the reset page finished.
        /// </summary>
        public static DialogResult ShowRecovery(IWin32Window owner, KeyFile keyManagement, out byte[] masterKeyPassword)
        {
            using (HomeLoginRecoveryDialog dialog = new HomeLoginRecoveryDialog(keyManagement))
            {
                dialog.ShowDialog(owner);
                masterKeyPassword = dialog.MasterKeyPassword;
                return dialog.DialogResult;
            }
        }

        public HomeLoginRecoveryDialog()
        {
            InitializeComponent();
            this.localizer.Execute(this.GetType().Assembly);
        }

        private HomeLoginRecoveryDialog(KeyFile keyManagement)
            : this()
        {
            this.keyManagement = keyManagement;
            this.MasterKeyPassword = null;

            // SetPages returns the size the pages need, used below to grow the form; for example a
            // 386-wide wizard with 400-wide pages widens the form by 14, and the four-side anchor
            // makes the wizard grow with it.
            Size controlSize = this.wizard.SetPages(new Control[]
            {
                new HomeLoginRecoveryControl(this),
                new HomeLoginResetPasswordControl(this)
            });

            // expand the form size to fit the controls
            if (this.wizard.Width < controlSize.Width)
            {
                this.Width += controlSize.Width - this.wizard.Width;
            }
            if (this.wizard.Height < controlSize.Height)
            {
                this.Height += controlSize.Height - this.wizard.Height;
            }

            // show the first page
            this.wizard.GoNext();
            // Run after the first page is shown so OK's enabled state, text and focus match that
            // page.
            this.UpdateUI();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpService.ProcessHelpRequest(this);
        }

        /// <summary>
        /// Does nothing when the current page is not an IWizardPage.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            IWizardPage currentWizardPage = this.wizard.CurrentPage as IWizardPage;
            if (currentWizardPage != null)
            {
                switch (currentWizardPage.ProcessPage())
                {
                    case PageResult.Finished:
                        // The finish message appears only when finishing on the last page; closing
                        // with OK happens either way.
                        if (wizard.IsLastPage)
                        {
                            ConfirmationBox.Information(this, StringResources.FinishMessageChangePassword);
                        }
                        DialogResult = DialogResult.OK;
                        break;
                    // The page has already shown its own error, so the wizard stays put.
                    case PageResult.Incomplete:
                        break;
                    case PageResult.GoNext:
                        this.wizard.GoNext();
                        this.UpdateUI();
                        break;
                    default:
                        // Any other PageResult value is rejected rather than ignored.
                        throw new InvalidOperationException("Unknown wizard page result");
                }
            }
        }

        /// <summary>
        /// Moves focus to the current page and takes OK's enabled state and caption from it; called
        /// after each page change and on every change a page reports.
        /// </summary>
        public void UpdateUI()
        {
            IWizardPage currentWizardPage = this.wizard.CurrentPage as IWizardPage;
            if (currentWizardPage != null)
            {
                FocusHelper.Focus(this.wizard.CurrentPage);
                this.btnOK.Enabled = currentWizardPage.CanGoNext;
                this.btnOK.Text = currentWizardPage.NextButtonText();
            }
        }

        /// <summary>
        /// Advances without running the current page's ProcessPage.
        /// </summary>
        public void SkipToNextStep()
        {
            this.wizard.GoNext();
            this.UpdateUI();
        }

        /// <summary>
        /// Pages call this from their text-change handlers so OK follows their CanGoNext.
        /// </summary>
        public void PropertiesChanged()
        {
            this.UpdateUI();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
