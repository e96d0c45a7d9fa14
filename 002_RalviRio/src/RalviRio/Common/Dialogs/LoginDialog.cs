/*
 * Shows a modal logon form in a loop, checking and applying the input before handing it back
 * through ref parameters. The constructor lays out a two-column table and adds the new-password,
 * remember-password and language rows only for the Options flags given. A timer ticks every half
 * second and keeps OK disabled, with a countdown, until lowThrottleUntil has passed. ShowDialog
 * shows the same form again after each ServerException, so the input survives a failed try. On
 * success it may change the password, close logonToken and set the culture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio.Common.Dialogs
{
    /// <summary>
    /// Asks for the user name and password of the server logon, and for a new password where the
    /// default administrator password must be changed first.
    /// </summary>
    internal sealed class LoginDialog : Form
    {
        /// <summary>
        /// Flags combine as bits; for example, CanChangeRememberPassword | CanChangeLanguage is 3,
        /// and each bit is tested with &amp; below.
        /// </summary>
        [Flags]
        public enum Options
        {
            None = 0,
            CanChangeRememberPassword = 1,
            CanChangeLanguage = 2,
            LogoutOnProfileChange = 4,
            MustChangeDefaultPassword = 8
        }

        private readonly TextBox edtUserName = new TextBox();
        private readonly TextBox edtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox edtNewPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox edtNewPasswordRepeat = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox chkRememberPassword = new CheckBox { Text = "Remember password", AutoSize = true };
        private readonly ComboBox cmbLanguage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        /// <summary>
        /// Ticks on the UI thread to refresh the OK countdown; it is disposed in Dispose.
        /// </summary>
        private readonly Timer throttleTimer = new Timer { Interval = 500 };
        /// <summary>
        /// Compared with DateTime.UtcNow, so it is read as a UTC moment; a past value leaves OK
        /// enabled at once.
        /// </summary>
        private readonly DateTime lowThrottleUntil;

        private LoginDialog(string serverName, Options options, DateTime lowThrottleUntil)
        {
            this.lowThrottleUntil = lowThrottleUntil;
            Text = "Log on to " + serverName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10), AutoSize = true };
            AddRow(layout, "User name:", edtUserName);
            AddRow(layout, "Password:", edtPassword);
            if ((options & Options.MustChangeDefaultPassword) != 0)
            {
                // The notice spans both columns of a row of its own; RowCount is raised by hand
                // because AddRow is not used for it.
                layout.Controls.Add(new Label { Text = "The default password must be changed before you go on.", AutoSize = true }, 0, layout.RowCount);
                layout.SetColumnSpan(layout.Controls[layout.Controls.Count - 1], 2);
                layout.RowCount++;
                AddRow(layout, "New password:", edtNewPassword);
                AddRow(layout, "Repeat new password:", edtNewPasswordRepeat);
                // Locked because both password hashes below are computed from this user name for
                // logonToken's session.
                edtUserName.ReadOnly = true;
            }
            if ((options & Options.CanChangeRememberPassword) != 0)
                AddRow(layout, "", chkRememberPassword);
            if ((options & Options.CanChangeLanguage) != 0)
            {
                // Index 0 stands for the system language, which leaves the culture unchanged after
                // logon.
                cmbLanguage.Items.AddRange(new object[] { "(System)", "en", "de" });
                cmbLanguage.SelectedIndex = 0;
                AddRow(layout, "Language:", cmbLanguage);
            }
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            throttleTimer.Tick += delegate { UpdateThrottle(); };
            // Run once before the timer starts, so the form opens with the right OK state.
            UpdateThrottle();
            throttleTimer.Start();
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            // Each call fills the next free row, with the label in column 0 and the control in
            // column 1, and then moves RowCount on.
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, layout.RowCount);
            control.Width = 220;
            layout.Controls.Add(control, 1, layout.RowCount);
            layout.RowCount++;
        }

        /// <summary>
        /// After a delayed logon, OK waits until the server takes logons again.
        /// </summary>
        private void UpdateThrottle()
        {
            // For example, 2.3 seconds left gives a disabled "OK (3)"; at zero or below, OK is
            // enabled again.
            TimeSpan wait = lowThrottleUntil - DateTime.UtcNow;
            btnOK.Enabled = wait <= TimeSpan.Zero;
            btnOK.Text = btnOK.Enabled ? "OK" : "OK (" + Math.Ceiling(wait.TotalSeconds) + ")";
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not among the form's Controls, so it is disposed here explicitly.
            if (disposing)
                throttleTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the dialog; false when it is cancelled. With MustChangeDefaultPassword the
        /// password is changed on logonToken's session and the token is closed, so that the caller
        /// logs on again with the new password; with LogoutOnProfileChange a token is closed when the
        /// user name or password is changed.
        /// </summary>
        public static bool ShowDialog(IWin32Window owner, string serverName, ref string userName, ref string password, ref bool? rememberPassword, Options options, ref ServerConnection logonToken, DateTime lowThrottleUntil)
        {
            using (LoginDialog dialog = new LoginDialog(serverName, options, lowThrottleUntil))
            {
                // Null inputs show as empty boxes; the same form object is shown on every pass of
                // the loop.
                dialog.edtUserName.Text = userName ?? "";
                dialog.edtPassword.Text = password ?? "";
                dialog.chkRememberPassword.Checked = rememberPassword ?? false;
                while (true)
                {
                    // Cancelling leaves userName, password and rememberPassword as they were.
                    if (dialog.ShowDialog(owner) != DialogResult.OK)
                        return false;
                    string newUserName = PathNormalizer.Normalize(dialog.edtUserName.Text);
                    string newPassword = dialog.edtPassword.Text;
                    try
                    {
                        if ((options & Options.MustChangeDefaultPassword) != 0)
                        {
                            // Each failed check throws ServerException, so the catch below shows
                            // the message and shows the form again.
                            if (dialog.edtNewPassword.Text != dialog.edtNewPasswordRepeat.Text)
                                throw new ServerException("The new passwords do not match.");
                            // Rejects an empty new password and one equal to the current password.
                            if (dialog.edtNewPassword.Text.Length == 0 || dialog.edtNewPassword.Text == newPassword)
                                throw new ServerException("Please enter a new password.");
                            // The old and new passwords go to the server only as hashes combined
                            // with the user name.
                            logonToken.Intf.SessionChangePassword(PasswordHash.Compute(newUserName, newPassword), PasswordHash.Compute(newUserName, dialog.edtNewPassword.Text));
                            // From here the new password is what the caller gets back to log on
                            // again with.
                            newPassword = dialog.edtNewPassword.Text;
                            DisposeHelper.DisposeAndNull(ref logonToken);
                        }
                        else if (logonToken != null && (options & Options.LogoutOnProfileChange) != 0 && (newUserName != userName || newPassword != password))
                        {
                            // The finally disposes and nulls the token even when the logout fails;
                            // a ServerException from it still reaches the catch, and the form is
                            // shown again.
                            try
                            {
                                logonToken.Intf.SessionLogout();
                            }
                            finally
                            {
                                DisposeHelper.DisposeAndNull(ref logonToken);
                            }
                        }
                    }
                    catch (ServerException ex)
                    {
                        // Shows the error owned by the dialog, then continue returns to
                        // ShowDialog.
                        ConfirmationBox.Exception(dialog, ex);
                        continue;
                    }
                    // Written only on success, after any password change or logout has gone
                    // through.
                    userName = newUserName;
                    password = newPassword;
                    if ((options & Options.CanChangeRememberPassword) != 0)
                        rememberPassword = dialog.chkRememberPassword.Checked;
                    // Index 0 leaves the culture alone; a choice such as "de" at index 2 is
                    // applied.
                    if ((options & Options.CanChangeLanguage) != 0 && dialog.cmbLanguage.SelectedIndex > 0)
                        CultureSetup.InitializeCulture((string)dialog.cmbLanguage.SelectedItem);
                    return true;
                }
            }
        }
    }
}
