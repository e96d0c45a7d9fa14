using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio.Home
{
    /// <summary>
    /// The session of the Home edition: the archive engine runs in this process, and the user is
    /// the archive's own user.
    /// </summary>
    internal sealed class ClientInterface : ClientSession
    {
        private readonly SessionHost host;
        private readonly ServerSession session;

        public ClientInterface(SessionHost host)
        {
            this.host = host;
            string userName;
            using (FbConnection connection = host.Database.OpenMaster())
            {
                userName = (string)host.Database.Scalar(connection, "SELECT FIRST 1 NAME FROM USERS");
            }
            session = host.OpenLocalSession(userName);
        }

        public override IServerInterface Intf
        {
            get { return session; }
        }

        public override string UserName
        {
            get { return session.UserName; }
        }

        public override ServerEnvironmentInfo ServerEnvironmentInfo
        {
            get { return host.EnvironmentInfo; }
        }
    }
}
