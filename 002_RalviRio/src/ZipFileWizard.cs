/// <summary>
/// Archives the e-mail files in a ZIP file; the profile editor collects the settings.
/// </summary>
internal sealed class ZipFileWizard : ConnectorProfileWizard
{
    public ZipFileWizard()
        : base(new ZipFileConnector(), 'I')
    {
    }
}
