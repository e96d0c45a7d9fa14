// Stand-in for the archive engine: serves one archive (a RalviRioDatabase) to the sessions that
// log on to it, in-process (ClientInterface) or through the RalviRioServer host.
using System;
using System.Collections.Concurrent;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal sealed class SessionHost : IDisposable
    {
        private readonly ConcurrentDictionary<Guid, ServerSession> sessions = new ConcurrentDictionary<Guid, ServerSession>();

        public SessionHost(ProductInfoBase product, string path, object reserved1, RalviRioDatabase database, object reserved2, string cachePath, bool reserved3)
        {
            Product = product;
            Database = database;
            CachePath = cachePath;
            Terminals = new Terminals();
            Workers = new ConcurrentDictionary<string, ServerWorkerInfo>();
        }

        public ProductInfoBase Product { get; private set; }

        public RalviRioDatabase Database { get; private set; }

        public string CachePath { get; private set; }

        public Terminals Terminals { get; private set; }

        public ConcurrentDictionary<string, ServerWorkerInfo> Workers { get; private set; }

        public ServerEnvironmentInfo EnvironmentInfo
        {
            get { return new ServerEnvironmentInfo { ProductType = Product.ProductType, CloudInstanceID = Product.CloudInstanceID }; }
        }

        /// <summary>
        /// A new session for the user whose password hash matches; Windows logons are not taken.
        /// </summary>
        public LogonResult Logon(string userName, byte[] passwordHash, bool windowsAuthentication)
        {
            if (windowsAuthentication || userName == null || passwordHash == null)
                throw new ServerLoginFailedException();
            using (var connection = Database.OpenMaster())
            {
                string stored = Database.Scalar(connection, "SELECT PASSWORDHASH FROM USERS WHERE LOWER(NAME) = LOWER(@p0)", userName) as string;
                if (stored == null || stored != Convert.ToBase64String(passwordHash))
                    throw new ServerLoginFailedException();
                string name = (string)Database.Scalar(connection, "SELECT NAME FROM USERS WHERE LOWER(NAME) = LOWER(@p0)", userName);
                ServerSession session = new ServerSession(this, name);
                sessions[session.SessionID] = session;
                return new LogonResult { SessionID = session.SessionID, UserName = name, ServerEnvironmentInfo = EnvironmentInfo };
            }
        }

        /// <summary>
        /// A session for a user of the archive without a password: the in-process client.
        /// </summary>
        public ServerSession OpenLocalSession(string userName)
        {
            using (var connection = Database.OpenMaster())
                userName = Database.Scalar(connection, "SELECT NAME FROM USERS WHERE LOWER(NAME) = LOWER(@p0)", userName) as string ?? userName;
            ServerSession session = new ServerSession(this, userName);
            sessions[session.SessionID] = session;
            return session;
        }

        public ServerSession GetSession(Guid sessionID)
        {
            ServerSession session;
            if (!sessions.TryGetValue(sessionID, out session))
                throw new ServerException("The session has ended; please log on again.");
            return session;
        }

        public void EndSession(Guid sessionID)
        {
            ServerSession session;
            sessions.TryRemove(sessionID, out session);
        }

        public void Dispose()
        {
            sessions.Clear();
            Database.Dispose();
        }
    }
}
