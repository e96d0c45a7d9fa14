using System;
using System.Collections.Generic;
using System.Text;
using RalviRio.Common.Types;

/// <summary>
/// A profile: what a worker archives or exports, and from where.
/// </summary>
public abstract class ArchiveProfile
{
    private readonly SortedDictionary<string, string> settings = new SortedDictionary<string, string>();
    private readonly ServerSideExecution serverSideExecution = new ServerSideExecution();

    internal ArchiveProfile(ProfileContext context, ConnectorInstance connector, char type)
    {
        Context = context;
        Connector = connector;
        Type = type;
    }

    internal ProfileContext Context { get; private set; }

    internal ConnectorInstance Connector { get; private set; }

    /// <summary>
    /// 'I' for an archive (import) profile, 'E' for an export/backup profile.
    /// </summary>
    public char Type { get; private set; }

    /// <summary>
    /// Null until the profile is stored on the server.
    /// </summary>
    public long? ProfileID { get; set; }

    public string Name { get; set; }

    public string Owner { get; set; }

    public bool RunOnServerSide { get; set; }

    public ServerSideExecution ServerSideExecution
    {
        get { return serverSideExecution; }
    }

    /// <summary>
    /// The connector's settings by name; what the profile editor shows.
    /// </summary>
    public SortedDictionary<string, string> Settings
    {
        get { return settings; }
    }

    /// <summary>
    /// The stored profile as the profile kind of its connector. ProfileInfo.Settings holds one
    /// "name=value" line per setting, both parts URI-escaped.
    /// </summary>
    internal static ArchiveProfile FromProfileInfo(ProfileContext context, ProfileInfo info)
    {
        ArchiveProfile profile = ConnectorFactory.GetConnector(info.Connector, true).CreateProfile(context, info.Type);
        profile.ProfileID = info.ProfileID;
        profile.Name = info.Name;
        profile.Owner = info.Owner;
        profile.RunOnServerSide = info.RunOnServerSide;
        profile.ServerSideExecution.Automatic = info.Automatic;
        foreach (string line in (info.Settings ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int separator = line.IndexOf('=');
            profile.settings[Uri.UnescapeDataString(line.Substring(0, separator))] = Uri.UnescapeDataString(line.Substring(separator + 1));
        }
        return profile;
    }

    /// <summary>
    /// Stores the profile on the server as FromProfileInfo reads it; a new one gets its ID.
    /// </summary>
    internal void Save()
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, string> setting in settings)
        {
            text.Append(Uri.EscapeDataString(setting.Key)).Append('=').Append(Uri.EscapeDataString(setting.Value ?? "")).Append('\n');
        }
        ProfileID = Context.Session.Intf.ProfileSave(new ProfileInfo
        {
            ProfileID = ProfileID ?? 0,
            Owner = Owner ?? Context.Session.UserName,
            Type = Type,
            Name = Name,
            Connector = Connector.Name,
            Settings = text.ToString(),
            RunOnServerSide = RunOnServerSide,
            Automatic = ServerSideExecution.Automatic
        });
    }

    /// <summary>
    /// Only the server runs a profile on its own schedule, so an automatic profile must be one
    /// that runs on the server side.
    /// </summary>
    public void CheckExecutionTypeConsistency()
    {
        if (ServerSideExecution.Automatic && !RunOnServerSide)
        {
            throw new InvalidOperationException("The profile '" + Name + "' runs automatically but not on the server side.");
        }
    }

    /// <summary>
    /// The worker that runs the profile in the client.
    /// </summary>
    public virtual AsyncWorker CreateWorker()
    {
        return new ProfileWorker(this);
    }

    /// <summary>
    /// Runs the profile in the client through its connector; the result of the run is kept on
    /// the server, a failed run's too.
    /// </summary>
    private sealed class ProfileWorker : AsyncWorker
    {
        private readonly ArchiveProfile profile;

        public ProfileWorker(ArchiveProfile profile)
        {
            this.profile = profile;
        }

        protected override void DoWork()
        {
            WorkerResultInfo result = new WorkerResultInfo { ProfileID = profile.ProfileID, ProfileName = profile.Name, Started = DateTime.Now };
            try
            {
                profile.Connector.Run(profile, result, () => CancellationPending);
                result.Result = CancellationPending ? "Cancelled" : "Succeeded";
            }
            catch (Exception ex)
            {
                result.Result = "Failed: " + ex.Message;
                throw;
            }
            finally
            {
                result.Ended = DateTime.Now;
                profile.Context.Session.Intf.WorkerResultAdd(result);
            }
        }
    }
}

/// <summary>
/// How the server runs a profile that runs on the server side.
/// </summary>
public sealed class ServerSideExecution
{
    /// <summary>
    /// The server starts the profile on its schedule; it is not started by hand.
    /// </summary>
    public bool Automatic { get; set; }
}

/// <summary>
/// A profile that exports archived messages; a temporary one is run once and not kept.
/// </summary>
public abstract class ExportProfile : ArchiveProfile
{
    public bool __IsTemporary;

    internal ExportProfile(ProfileContext context, ConnectorInstance connector)
        : base(context, connector, 'E')
    {
    }

    /// <summary>
    /// What is exported in place of the profile's own selection.
    /// </summary>
    public RalviRio.Client.Profiles.ExportScope OverrideScope { get; set; }

    /// <summary>
    /// Names the profile after its connector and its override scope.
    /// </summary>
    public void SetTemporaryName()
    {
        Name = Connector.GetDisplayName() + " - " + OverrideScope.Name;
    }
}
