/// <summary>
/// Archives the e-mail files of a file system folder; the profile editor collects the settings.
/// </summary>
internal sealed class FileArchiveWizard : ConnectorProfileWizard
{
    public FileArchiveWizard()
        : base(new FileSystemConnector(), 'I', "File server folder")
    {
    }
}
