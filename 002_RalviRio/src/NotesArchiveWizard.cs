/// <summary>
/// Archives Lotus Notes databases; the profile editor collects the settings.
/// </summary>
internal sealed class NotesArchiveWizard : ConnectorProfileWizard
{
    public NotesArchiveWizard()
        : base(new LotusNotesConnector(), 'I')
    {
    }
}
