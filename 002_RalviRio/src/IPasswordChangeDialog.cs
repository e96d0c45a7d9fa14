/*
 * Dialog state for changing an archive protection password: wizard mode, old and new passwords, a
 * removal flag, the title and a change notification.
 */
using RalviRio.Client.Home.ArchiveProtectionDialog;

internal interface IPasswordChangeDialog
{
    ArchiveProtectionWizardMode Mode { get; }

    string OldPassword {
        get; set;
    }

    string NewPassword {
        get; set;
    }

    bool PasswordRemoved {
        get; set;
    }

    void SetTitle(string title);

    void PropertiesChanged();
}
