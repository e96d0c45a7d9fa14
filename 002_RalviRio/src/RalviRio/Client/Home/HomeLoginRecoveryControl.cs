/*
 * First wizard page of the recovery flow: shows the key file's passphrase identifier and checks
 * the typed recovery passphrase against it. ProcessPage sets the passphrase on the wizard's key
 * file and moves on only when the key can then be decrypted; otherwise it shows an error and keeps
 * the page. Each edit notifies the wizard so it can re-read CanGoNext.
 */
using System;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.Home
{
    internal sealed partial class HomeLoginRecoveryControl : MSUserControl, IWizardPage
    {
        /// <summary>
        /// Host wizard, giving access to the shared key file and receiving change notices; null
        /// with the parameterless constructor.
        /// </summary>
        private IRecoveryWizard wizard;

        public HomeLoginRecoveryControl()
        {
            InitializeComponent();
            this.localizer.Execute(this.GetType().Assembly);
        }

        public HomeLoginRecoveryControl(IRecoveryWizard wizard)
            : this()
        {
            this.wizard = wizard;
            // Replaces the placeholder identifier set in the designer with the key file's own.
            this.lblPassphraseId.Text = wizard.KeyManagement.GetPassphraseId();
        }

        #region IWizardPage

        public PageResult ProcessPage()
        {
            KeyFile keyManagement = this.wizard.KeyManagement;
            // The box lowercases input as it is typed, and the normalized text is what gets set.
            keyManagement.SetRecoveryPassphrase(this.edtPassphrase.TextNormalized);
            if (keyManagement.CanDecryptEncryptionKey(null))
            {
                return PageResult.GoNext;
            }
            ConfirmationBox.Error(this, StringResources.InvalidRecoveryKey);
            return PageResult.Incomplete;
        }

        public string NextButtonText()
        {
            return StringResources.NextButtonTextNext;
        }

        /// <summary>
        /// Only checks that something was typed; whether it is right is decided in ProcessPage.
        /// </summary>
        public bool CanGoNext
        {
            get { return !String.IsNullOrEmpty(this.edtPassphrase.Text); }
        }

        private void edtPassphrase_TextChanged(object sender, EventArgs e)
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
