/*
 * Collects a new password twice in a pair of masked text boxes and raises NewPasswordChanged on
 * each edit of either box. Judging the pair is left to PasswordPolicy.Validate, and
 * GetTextForValidationResult turns its result into a message for the user. Password and
 * HasNewPassword read the first box only, so a caller can tell an empty entry, meaning no change,
 * from a pair that fails validation.
 */
using System;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Entry of a new password and its confirmation, checked against PasswordPolicy.
    /// </summary>
    internal sealed class NewPasswordControl : MSUserControl
    {
        private readonly MSLabel lblPassword = new MSLabel { Text = "New password:", Left = 0, Top = 3, Width = 140 };
        private readonly MSTextBox edtPassword = new MSTextBox { UseSystemPasswordChar = true, Left = 146, Top = 0, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private readonly MSLabel lblConfirmation = new MSLabel { Text = "Confirm password:", Left = 0, Top = 30, Width = 140 };
        private readonly MSTextBox edtConfirmation = new MSTextBox { UseSystemPasswordChar = true, Left = 146, Top = 27, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };

        public event EventHandler NewPasswordChanged;

        public NewPasswordControl()
        {
            // The boxes are sized from the control's width at construction, leaving 146 pixels for
            // the labels, and their right anchor then stretches them as the control resizes.
            edtPassword.Width = edtConfirmation.Width = Width - 146;
            Controls.Add(lblPassword);
            Controls.Add(edtPassword);
            Controls.Add(lblConfirmation);
            Controls.Add(edtConfirmation);
            edtPassword.TextChanged += OnPasswordTextChanged;
            edtConfirmation.TextChanged += OnPasswordTextChanged;
        }

        public string Password
        {
            get { return edtPassword.Text; }
        }

        public bool HasNewPassword
        {
            // Length is tested without trimming, so a password of only spaces counts as entered.
            get { return edtPassword.Text.Length > 0; }
        }

        public PasswordPolicy.PasswordValidationResult ValidatePassword()
        {
            return PasswordPolicy.Validate(edtPassword.Text, edtConfirmation.Text);
        }

        public static string GetTextForValidationResult(PasswordPolicy.PasswordValidationResult result)
        {
            switch (result)
            {
                case PasswordPolicy.PasswordValidationResult.EmptyPassword:
                    return "Please enter a password.";
                case PasswordPolicy.PasswordValidationResult.NoPasswordMatch:
                    return "The two passwords do not match.";
                case PasswordPolicy.PasswordValidationResult.PasswordTooShort:
                    return string.Format("The password must have at least {0} characters.", PasswordPolicy.MinimumLength);
                case PasswordPolicy.PasswordValidationResult.PasswordTooLong:
                    return string.Format("The password must not have more than {0} characters.", PasswordPolicy.MaximumLength);
                case PasswordPolicy.PasswordValidationResult.PasswordComplexityTooLow:
                    return "The password must mix at least two of: lower case letters, upper case letters, digits, other characters.";
            }
            // OK, and any value not listed above, gets an empty message.
            return "";
        }

        /// <summary>
        /// Both boxes share this handler, so a change in either one raises the same event.
        /// </summary>
        private void OnPasswordTextChanged(object sender, EventArgs e)
        {
            NewPasswordChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
