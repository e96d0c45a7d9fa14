// Stand-in for the archive engine's scheduled jobs: the JOBS table of the master database, the
// schedule kept as the XML of ScheduleSettings. The stand-in runs no job.
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public ScheduledJob[] JobList()
        {
            List<ScheduledJob> jobs = new List<ScheduledJob>();
            using (FbConnection connection = Database.OpenMaster())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT ID, NAME, COMMANDLINE, SCHEDULE, OWNER FROM JOBS ORDER BY NAME"))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    jobs.Add(new ScheduledJob { JobID = reader.GetInt64(0), Name = reader.GetString(1), Action = reader.GetString(2), JobSchedule = ScheduleSettings.Deserialize(reader.GetString(3)), Owner = reader.GetString(4) });
            }
            return jobs.ToArray();
        }

        public long JobSave(ScheduledJob job)
        {
            using (FbConnection connection = Database.OpenMaster())
            {
                if (job.JobID == 0)
                    return (long)Database.Scalar(connection, "INSERT INTO JOBS (NAME, COMMANDLINE, SCHEDULE, OWNER) VALUES (@p0, @p1, @p2, @p3) RETURNING ID", job.Name, job.Action, job.JobSchedule.SerializeAsString(), job.Owner);
                Database.Execute(connection, "UPDATE JOBS SET NAME = @p0, COMMANDLINE = @p1, SCHEDULE = @p2, OWNER = @p3 WHERE ID = @p4", job.Name, job.Action, job.JobSchedule.SerializeAsString(), job.Owner, job.JobID);
                return job.JobID;
            }
        }

        public void JobDelete(long[] jobIDs)
        {
            using (FbConnection connection = Database.OpenMaster())
            {
                foreach (long jobID in jobIDs)
                    Database.Execute(connection, "DELETE FROM JOBS WHERE ID = @p0", jobID);
            }
        }
    }
}
