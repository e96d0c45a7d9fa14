/*
 * Shows a modal password prompt for a key file and reports to the caller how it was closed.
 * ShowLogin builds the dialog around the given KeyFile, runs it, and returns the dialog result
 * together with the accepted password bytes. The OK handler sets the typed text on the key file
 * and accepts it only if CanDecryptEncryptionKey then returns true. The forgotten-password link
 * closes the dialog with Retry, so the caller can tell it apart from Cancel. OK stays disabled
 * while the password box is empty.
 */
using System;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.Home
{
    [JobTab("tech_passwordprotection")]
    internal sealed partial class HomeLoginDialog : MSForm
    {
        /// <summary>
        /// Key file passed in by ShowLogin, on which the OK handler sets each typed password before
        /// asking whether it can decrypt; null when the parameterless constructor is used.
        /// </summary>
        private KeyFile keyManagement;
        /// <summary>
        /// UTF-8 bytes of the password that passed the decrypt check; null until then.
        /// </summary>
        private byte[] masterKeyPassword;
        private System.ComponentModel.IContainer components;
        private PictureBox picLoginDialogHeader;
        private MSButton btnHelp;
        private MSButton btnOK;
        private MSButton btnCancel;
        private ResourceLocalizer localizer;
        private MSLinkLabel lblForgottenPassword;
        private MSTextBox edtPassword;
        private MSLabel lblPassword;
        private MSLabel lblLoginMessage;

        public byte[] MasterKeyPassword
        {
            get { return masterKeyPassword; }
            set { masterKeyPassword = value; }
        }

        /// <summary>
        /// The result is OK, Cancel or Retry; masterKeyPassword is non-null only when the result is
        /// OK.
        /// </summary>
        public static DialogResult ShowLogin(IWin32Window owner, KeyFile keyManagement, out byte[] masterKeyPassword)
        {
            using (HomeLoginDialog dialog = new HomeLoginDialog(keyManagement))
            {
                // Both values are read after ShowDialog returns but still inside the using block,
                // before the form is disposed.
                dialog.ShowDialog(owner);
                masterKeyPassword = dialog.MasterKeyPassword;
                return dialog.DialogResult;
            }
        }

        /// <summary>
        /// Builds the controls first so the localizer has texts to replace; the private constructor
        /// chains here and then adds the key file.
        /// </summary>
        public HomeLoginDialog()
        {
            InitializeComponent();
            this.localizer.Execute(this.GetType().Assembly);
        }

        private HomeLoginDialog(KeyFile keyManagement)
            : this()
        {
            this.keyManagement = keyManagement;
            this.MasterKeyPassword = null;
            // The box starts empty, so this disables OK from the start.
            UpdateUI();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpService.ProcessHelpRequest(this);
        }

        /// <summary>
        /// Empty text skips straight to the error. For a wrong password, SetPassword runs,
        /// CanDecryptEncryptionKey returns false, the error box appears and the text is selected so
        /// the next keystroke replaces it.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.edtPassword.Text))
            {
                this.keyManagement.SetPassword(this.edtPassword.Text);
                if (this.keyManagement.CanDecryptEncryptionKey(null))
                {
                    // The bytes come from the same text that just passed the decrypt check.
                    this.MasterKeyPassword = System.Text.Encoding.UTF8.GetBytes(this.edtPassword.Text);
                    // Setting DialogResult on a modal form closes it, so the return stops the
                    // error path from running.
                    DialogResult = DialogResult.OK;
                    return;
                }
            }
            ConfirmationBox.Error(this, StringResources.InvalidPassword);
            FocusHelper.Focus(this.edtPassword);
            this.edtPassword.SelectAll();
        }

        public void UpdateUI()
        {
            this.btnOK.Enabled = !String.IsNullOrEmpty(this.edtPassword.Text);
        }

        private void lblForgottenPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Retry closes the dialog with a result distinct from OK and Cancel.
            DialogResult = DialogResult.Retry;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Re-evaluates OK on every edit, so clearing the box disables it again.
        /// </summary>
        private void edtPassword_TextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        #region Dispose

        /// <summary>
        /// components owns the localizer, which is disposed here with the form.
        /// </summary>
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
