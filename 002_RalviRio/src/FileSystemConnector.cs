/*
 * Names the file system folder connector and runs its profiles. Type 'I' archives the .eml files
 * under the "Folder" setting through MailFiles, and any other type is left to the base connector.
 */
using System;
using RalviRio.Common.Types;

internal sealed class FileSystemConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "FileSystem"; }
    }

    public override string GetDisplayName()
    {
        return "File System Folder";
    }

    public override string GetImageKey()
    {
        return "FileSystem";
    }

    public override string[] GetSettingNames(ArchiveProfile profile)
    {
        // ImportEmailFiles throws a UserErrorException when this setting is empty or blank.
        return new[] { "Folder" };
    }

    /// <summary>
    /// Archives the .eml files of the directory ("Folder") as the e-mail files connector does.
    /// </summary>
    public override void Run(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        if (profile.Type != 'I')
        {
            base.Run(profile, result, cancelled);
            return;
        }
        MailFiles.ImportEmailFiles(profile, result, cancelled);
    }
}
