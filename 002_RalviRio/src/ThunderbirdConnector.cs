using System;
using System.IO;
using RalviRio.Client.Profiles;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

internal sealed class ThunderbirdConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "Thunderbird"; }
    }

    public override string GetDisplayName()
    {
        return "Mozilla Thunderbird";
    }

    public override string GetImageKey()
    {
        return "Thunderbird";
    }

    /// <summary>
    /// Its archive profiles are ThunderbirdImportProfiles.
    /// </summary>
    public override ArchiveProfile CreateProfile(ProfileContext context, char type)
    {
        if (type == 'I')
        {
            return new ThunderbirdImportProfile(context);
        }
        return base.CreateProfile(context, type);
    }

    /// <summary>
    /// An export/backup profile's Thunderbird profile ("ThunderbirdProfile") and its archive
    /// folder ("ArchiveFolder", the owner's archive where it is empty) unless its export names one.
    /// </summary>
    public override string[] GetSettingNames(ArchiveProfile profile)
    {
        return MailFiles.SettingNames(profile, "ThunderbirdProfile");
    }

    /// <summary>
    /// An archive profile archives the mbox files of its Thunderbird profile; an export writes
    /// the archive folder, or what the search folder finds, as mbox files in the Thunderbird
    /// profile's Local Folders.
    /// </summary>
    public override void Run(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        ThunderbirdImportProfile import = profile as ThunderbirdImportProfile;
        if (import != null)
        {
            MailFiles.ImportThunderbirdProfile(profile, ThunderbirdProfileLocator.GetProfileDirectory(import.ThunderbirdProfile), result, cancelled);
            return;
        }
        IServerInterface intf = profile.Context.Session.Intf;
        string directory = Path.Combine(ThunderbirdProfileLocator.GetProfileDirectory(MailFiles.RequireSetting(profile, "ThunderbirdProfile")), "Mail", "Local Folders");
        ExportScope scope = ((ExportProfile)profile).OverrideScope;
        if (scope is SearchExportScope)
        {
            MailFiles.WriteMbox(intf, intf.MessageSearch(SearchFolderActions.Load(new SearchFolder(scope.Name), true)), Path.Combine(directory, scope.Name), result, cancelled);
            return;
        }
        MailFiles.ExportMboxFolder(intf, MailFiles.ExportedFolder(profile), directory, result, cancelled);
    }
}
