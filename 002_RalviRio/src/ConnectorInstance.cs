using System;
using RalviRio.Client.Profiles;
using RalviRio.Common.Types;

/// <summary>
/// A kind of mail source or target: it names itself and makes the profiles that use it. Name is
/// what a stored profile (ProfileInfo.Connector) keeps.
/// </summary>
internal abstract class ConnectorInstance
{
    public abstract string Name { get; }

    public abstract string GetDisplayName();

    public abstract string GetImageKey();

    /// <summary>
    /// How many archive profiles using this connector the Home edition runs.
    /// </summary>
    public virtual int HomeImportProfileLimitation
    {
        get { return int.MaxValue; }
    }

    /// <summary>
    /// A new, unsaved profile: type 'I' makes an archive profile, 'E' an export/backup profile.
    /// </summary>
    public virtual ArchiveProfile CreateProfile(ProfileContext context, char type)
    {
        if (type == 'E')
        {
            return new ConnectorExportProfile(context, this);
        }
        return new ConnectorImportProfile(context, this);
    }

    /// <summary>
    /// The settings of the profile that the connector reads, which the profile editor offers
    /// where the profile has no editor of its own.
    /// </summary>
    public virtual string[] GetSettingNames(ArchiveProfile profile)
    {
        return new string[0];
    }

    /// <summary>
    /// Runs the profile in the client, counting the messages in the result. A connector whose
    /// mail is on a mail server or in a Windows program is not in this build: its run fails and
    /// says so.
    /// </summary>
    public virtual void Run(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        throw new NotSupportedException("The profile '" + profile.Name + "' needs the connector for " + GetDisplayName() + ", which this build does not include.");
    }

    /// <summary>
    /// The profiles in the list that use this connector.
    /// </summary>
    public int ProfileCount(ProfileInfoList profileList)
    {
        int count = 0;
        foreach (ProfileInfo profile in profileList)
        {
            if (profile.Connector == Name)
            {
                count++;
            }
        }
        return count;
    }
}
