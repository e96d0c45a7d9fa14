/*
 * Final page of the recovery wizard: collects a new password and applies it. ProcessPage validates
 * through NewPasswordControl; on success it changes the password on the wizard's shared key file,
 * stores the UTF-8 bytes on the wizard, and returns Finished so the dialog closes with OK. Each
 * listed validation failure shows its own message and keeps the page open.
 */
using System;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.Home
{
    internal sealed partial class HomeLoginResetPasswordControl : MSUserControl, IWizardPage
    {
        /// <summary>
        /// Host wizard providing the key file and receiving the new password bytes.
        /// </summary>
        private IRecoveryWizard wizard;

        public HomeLoginResetPasswordControl()
        {
            InitializeComponent();
            this.localizer.Execute(this.GetType().Assembly);
        }

        public HomeLoginResetPasswordControl(IRecoveryWizard wizard)
            : this()
        {
            this.wizard = wizard;
        }

        #region IWizardPage

        public PageResult ProcessPage()
        {
            // Any result not listed in the switch falls through to the exception below.
            PasswordPolicy.PasswordValidationResult validationResult = this.newPasswordControl.ValidatePassword();
            switch (validationResult)
            {
                case PasswordPolicy.PasswordValidationResult.OK:
                    // The password is changed before the bytes are stored, so if ChangePassword
                    // throws, MasterKeyPassword stays unset.
                    this.wizard.KeyManagement.ChangePassword(this.newPasswordControl.Password, null);
                    this.wizard.MasterKeyPassword = System.Text.Encoding.UTF8.GetBytes(this.newPasswordControl.Password);
                    return PageResult.Finished;
                case PasswordPolicy.PasswordValidationResult.EmptyPassword:
                case PasswordPolicy.PasswordValidationResult.NoPasswordMatch:
                case PasswordPolicy.PasswordValidationResult.PasswordTooShort:
                case PasswordPolicy.PasswordValidationResult.PasswordTooLong:
                case PasswordPolicy.PasswordValidationResult.PasswordComplexityTooLow:
                    // One message lookup covers all five failure kinds.
                    ConfirmationBox.Error(this, NewPasswordControl.GetTextForValidationResult(validationResult));
                    return PageResult.Incomplete;
            }
            throw new InvalidOperationException("Unknown PasswordValidationResult");
        }

        public string NextButtonText()
        {
            return StringResources.NextButtonTextFinish;
        }

        /// <summary>
        /// Enables the Finish button once a new password is present; the policy is checked only in
        /// ProcessPage.
        /// </summary>
        public bool CanGoNext
        {
            get { return this.newPasswordControl.HasNewPassword; }
        }

        /// <summary>
        /// Lets the dialog re-read CanGoNext after each edit of the new password.
        /// </summary>
        private void newPasswordControl_NewPasswordTextChanged(object sender, EventArgs e)
        {
            this.wizard.PropertiesChanged();
        }

        #endregion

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
