// Stand-in for the archive engine's profiles: the PROFILES table of the master database, profile
// runs as server workers, and the results of the runs in the WORKERRESULTS table.
using System;
using System.Collections.Generic;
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
                AddWorkerResult(connection, new WorkerResultInfo { ProfileID = profileID, ProfileName = profile.Name, UserName = UserName, Started = worker.Started, Ended = DateTime.Now, Result = result });
                ServerWorkerInfo ended;
                host.Workers.TryRemove(workerID.ToString(), out ended);
                return workerID;
            }
        }

        public long ProfileSave(ProfileInfo profile)
        {
            using (FbConnection connection = Database.OpenMaster())
            {
                if (profile.ProfileID == 0)
                    return (long)Database.Scalar(connection, "INSERT INTO PROFILES (OWNER, PROFILETYPE, NAME, CONNECTOR, SETTINGS, SERVERSIDE, AUTOMATIC) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6) RETURNING ID",
                        profile.Owner ?? UserName, profile.Type.ToString(), profile.Name, profile.Connector, profile.Settings, profile.RunOnServerSide ? 1 : 0, profile.Automatic ? 1 : 0);
                if (Database.Execute(connection, "UPDATE PROFILES SET NAME = @p0, SETTINGS = @p1, SERVERSIDE = @p2, AUTOMATIC = @p3 WHERE ID = @p4",
                        profile.Name, profile.Settings, profile.RunOnServerSide ? 1 : 0, profile.Automatic ? 1 : 0, profile.ProfileID) != 1)
                    throw new ServerException("The profile " + profile.ProfileID + " does not exist.");
                return profile.ProfileID;
            }
        }

        public void ProfileDelete(long profileID)
        {
            using (FbConnection connection = Database.OpenMaster())
                Database.Execute(connection, "DELETE FROM PROFILES WHERE ID = @p0", profileID);
        }

        public void WorkerResultAdd(WorkerResultInfo result)
        {
            using (FbConnection connection = Database.OpenMaster())
                AddWorkerResult(connection, result);
        }

        public WorkerResultInfo[] WorkerResultList()
        {
            List<WorkerResultInfo> list = new List<WorkerResultInfo>();
            using (FbConnection connection = Database.OpenMaster())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT PROFILEID, PROFILENAME, USERNAME, STARTED, ENDED, RESULT, MESSAGECOUNT FROM WORKERRESULTS WHERE USERNAME = @p0 OR @p1 = 1 ORDER BY ID DESC", UserName, SessionGetUserIsAdmin() ? 1 : 0))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    list.Add(new WorkerResultInfo
                    {
                        ProfileID = reader.IsDBNull(0) ? (long?)null : reader.GetInt64(0),
                        ProfileName = reader.GetString(1),
                        UserName = reader.GetString(2),
                        Started = reader.GetDateTime(3),
                        Ended = reader.GetDateTime(4),
                        Result = reader.GetString(5),
                        MessageCount = reader.GetInt32(6)
                    });
            }
            return list.ToArray();
        }

        private void AddWorkerResult(FbConnection connection, WorkerResultInfo result)
        {
            Database.Execute(connection, "INSERT INTO WORKERRESULTS (PROFILEID, PROFILENAME, USERNAME, STARTED, ENDED, RESULT, MESSAGECOUNT) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                result.ProfileID, result.ProfileName, UserName, result.Started, result.Ended, result.Result, result.MessageCount);
            if (result.ProfileID != null)
                Database.Execute(connection, "UPDATE PROFILES SET LASTRUN = @p0, LASTRESULT = @p1 WHERE ID = @p2", result.Started, result.Result, result.ProfileID);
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
