// Stand-in for the archive engine's profiles: the PROFILES table of the master database, and
// profile runs as server workers.
using System;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        private const string ProfileColumns = "ID, OWNER, PROFILETYPE, NAME, CONNECTOR, SETTINGS, SERVERSIDE, AUTOMATIC, LASTRUN, LASTRESULT";

        public ProfileInfoList ProfileList(string owner, char type)
        {
            ProfileInfoList list = new ProfileInfoList();
            using (FbConnection connection = Database.OpenMaster())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT " + ProfileColumns + " FROM PROFILES WHERE OWNER = @p0 AND PROFILETYPE = @p1 ORDER BY ID", owner, type.ToString()))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    list.Add(ReadProfile(reader));
            }
            return list;
        }

        /// <summary>
        /// The stand-in runs no connector: the worker ends at once, and its result is recorded on
        /// the profile.
        /// </summary>
        public MSBinaryString ServerWorkerRunProfile(long profileID, bool reserved, bool log)
        {
            using (FbConnection connection = Database.OpenMaster())
            {
                ProfileInfo profile;
                using (FbCommand command = Database.CreateCommand(connection, "SELECT " + ProfileColumns + " FROM PROFILES WHERE ID = @p0", profileID))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new ServerException("The profile " + profileID + " does not exist.");
                    profile = ReadProfile(reader);
                }

                MSBinaryString workerID = new MSBinaryString(Guid.NewGuid().ToByteArray());
                ServerWorkerInfo worker = new ServerWorkerInfo { WorkerID = workerID, Description = profile.Name, UserName = UserName, Started = DateTime.Now, Status = "Running" };
                host.Workers[workerID.ToString()] = worker;

                string result = "Failed: the server has no connector for '" + profile.Connector + "'.";
                worker.Status = result;
                Database.Execute(connection, "UPDATE PROFILES SET LASTRUN = @p0, LASTRESULT = @p1 WHERE ID = @p2", worker.Started, result, profileID);
                ServerWorkerInfo ended;
                host.Workers.TryRemove(workerID.ToString(), out ended);
                return workerID;
            }
        }

        private static ProfileInfo ReadProfile(FbDataReader reader)
        {
            return new ProfileInfo
            {
                ProfileID = reader.GetInt64(0),
                Owner = reader.GetString(1),
                Type = reader.GetString(2)[0],
                Name = reader.GetString(3),
                Connector = reader.GetString(4),
                Settings = reader.IsDBNull(5) ? null : reader.GetString(5),
                RunOnServerSide = reader.GetInt16(6) != 0,
                Automatic = reader.GetInt16(7) != 0,
                LastRun = reader.IsDBNull(8) ? (DateTime?)null : reader.GetDateTime(8),
                LastResult = reader.IsDBNull(9) ? null : reader.GetString(9)
            };
        }
    }
}
