using RalviRio.Client.Profiles;

/// <summary>
/// Maps each profile type, and some options types, to the editor page type that edits it.
/// </summary>
internal static class ProfileEditorRegistry
{
    public static System.Collections.Generic.Dictionary<System.Type, System.Type> Table = new System.Collections.Generic.Dictionary<System.Type, System.Type>();

    /// <summary>
    /// Runs before the first access to Table, so every pair below is present when Table is first
    /// read.
    /// </summary>
    static ProfileEditorRegistry()
    {
        Register(typeof(OutlookImportProfile), typeof(OutlookImportProfileEditor));
        Register(typeof(OutlookMsgImportProfile), typeof(OutlookMsgImportProfileEditor));
        Register(typeof(Microsoft365ImportProfile), typeof(Microsoft365ImportProfileEditor));
        // Options types map to the same editor as their profile type, so either key resolves to
        // one page.
        Register(typeof(Microsoft365ImportProfileOptions), typeof(Microsoft365ImportProfileEditor));
        Register(typeof(M365ImportProfile), typeof(M365ImportProfileEditor));
        Register(typeof(M365ImportProfileOptions), typeof(M365ImportProfileEditor));
        Register(typeof(ExchangeImportProfile), typeof(ExchangeImportProfileEditor));
        Register(typeof(ExchangeJournalImportProfile), typeof(ExchangeJournalImportProfileEditor));
        Register(typeof(OutlookComImportProfile), typeof(OutlookComImportProfileEditor));
        Register(typeof(ThunderbirdImportProfile), typeof(ThunderbirdImportProfileEditor));
        Register(typeof(SeaMonkeyImportProfile), typeof(SeaMonkeyImportProfileEditor));
        // Some keys do not share a name stem with their editor. Lookups are by exact Type, so the
        // pair must be listed as is; a subclass is found only if registered itself.
        Register(typeof(SingleMailboxProfile), typeof(ImapImportProfileEditor));
        Register(typeof(Pop3ImportProfile), typeof(Pop3ImportProfileEditor));
        Register(typeof(FileSystemImportProfile), typeof(FileSystemImportProfileEditor));
        Register(typeof(FileSystemMultidropImportProfile), typeof(FileSystemMultidropImportProfileEditor));
        Register(typeof(MboxImportProfile), typeof(MboxImportProfileEditor));
        Register(typeof(ProxyImportProfile), typeof(ProxyImportProfileEditor));
        Register(typeof(EmailGeneratorImportProfile), typeof(EmailGeneratorImportProfileEditor));
        Register(typeof(MultidropMailboxProfile), typeof(MultidropImportProfileEditor));
        Register(typeof(GatewayImportProfile), typeof(GatewayImportProfileEditor));
        Register(typeof(GoogleAppsImportProfile), typeof(GoogleAppsImportProfileEditor));
        Register(typeof(Microsoft365BatchImportProfile), typeof(Microsoft365BatchImportProfileEditor));
        Register(typeof(Microsoft365BatchImportProfileOptions), typeof(Microsoft365BatchImportProfileEditor));
        Register(typeof(M365BatchImportProfile), typeof(M365BatchImportProfileEditor));
        Register(typeof(M365BatchImportProfileOptions), typeof(M365BatchImportProfileEditor));
        Register(typeof(ExchangeBatchImportProfile), typeof(ExchangeBatchImportProfileEditor));
        Register(typeof(ImapBatchImportProfile), typeof(ImapBatchImportProfileEditor));
        Register(typeof(MultiMailboxProfile), typeof(MultiMailboxImportProfileEditor));
        Register(typeof(GoogleAppsBatchImportProfile), typeof(GoogleAppsBatchImportProfileEditor));
        Register(typeof(OutlookExportProfile), typeof(OutlookExportProfileEditor));
        Register(typeof(Microsoft365ExportProfile), typeof(Microsoft365ExportProfileEditor));
        Register(typeof(Microsoft365ExportProfileOptions), typeof(Microsoft365ExportProfileEditor));
        Register(typeof(M365ExportProfile), typeof(M365ExportProfileEditor));
        Register(typeof(M365ExportProfileOptions), typeof(M365ExportProfileEditor));
        Register(typeof(ExchangeExportProfile), typeof(ExchangeExportProfileEditor));
        Register(typeof(GoogleAppsExportProfile), typeof(GoogleAppsExportProfileEditor));
        Register(typeof(ImapExportProfile), typeof(ImapExportProfileEditor));
        Register(typeof(FileSystemExportProfile), typeof(FileSystemExportProfileEditor));
        Register(typeof(ThunderbirdExportProfile), typeof(ThunderbirdExportProfileEditor));
        Register(typeof(SeaMonkeyExportProfile), typeof(SeaMonkeyExportProfileEditor));
        Register(typeof(DatacronBulkExportProfile), typeof(DatacronBulkExportProfileEditor));
    }

    private static void Register(System.Type profileType, System.Type profileEditorType)
    {
        // The indexer overwrites, so a repeated profile type keeps its last editor instead of
        // throwing as Add would.
        Table[profileType] = profileEditorType;
    }
}
