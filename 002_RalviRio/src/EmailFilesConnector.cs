using System;
using RalviRio.Client.Profiles;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

internal sealed class EmailFilesConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "EmailFiles"; }
    }

    public override string GetDisplayName()
    {
        return "E-mail Files";
    }

    public override string GetImageKey()
    {
        return "FileSystem";
    }

    /// <summary>
    /// Its archive profiles are FileSystemImportProfiles.
    /// </summary>
    public override ArchiveProfile CreateProfile(ProfileContext context, char type)
    {
        if (type == 'I')
        {
            return new FileSystemImportProfile(context);
        }
        return base.CreateProfile(context, type);
    }

    /// <summary>
    /// The directory ("Folder"); an export/backup profile exports its archive folder
    /// ("ArchiveFolder", the owner's archive where it is empty) unless its export names one.
    /// </summary>
    public override string[] GetSettingNames(ArchiveProfile profile)
    {
        return MailFiles.SettingNames(profile, "Folder");
    }

    /// <summary>
    /// An archive profile archives the directory's .eml files; an export writes the messages of
    /// the archive folder, or those that the search folder finds, as .eml files there.
    /// </summary>
    public override void Run(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        if (profile.Type == 'I')
        {
            MailFiles.ImportEmailFiles(profile, result, cancelled);
            return;
        }
        IServerInterface intf = profile.Context.Session.Intf;
        string directory = MailFiles.RequireSetting(profile, "Folder");
        ExportScope scope = ((ExportProfile)profile).OverrideScope;
        if (scope is SearchExportScope)
        {
            MailFiles.WriteMessages(intf, intf.MessageSearch(SearchFolderActions.Load(new SearchFolder(scope.Name), true)), directory, result, cancelled);
            return;
        }
        MailFiles.ExportFolder(intf, MailFiles.ExportedFolder(profile), directory, result, cancelled);
    }
}
