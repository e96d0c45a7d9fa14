using System;
using RalviRio.Client.Profiles;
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
    /// An archive profile archives the mbox files of its Thunderbird profile.
    /// </summary>
    public override void Run(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        ThunderbirdImportProfile import = profile as ThunderbirdImportProfile;
        if (import == null)
        {
            base.Run(profile, result, cancelled);
            return;
        }
        MailFiles.ImportThunderbirdProfile(profile, ThunderbirdProfileLocator.GetProfileDirectory(import.ThunderbirdProfile), result, cancelled);
    }
}
