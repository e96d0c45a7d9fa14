using System;

namespace RalviRio.Common.Types
{
    /// <summary>
    /// A job that the server runs on its schedule: a command line (Action, see CommandLineTools)
    /// and when it runs (JobSchedule).
    /// </summary>
    [Serializable]
    public sealed class ScheduledJob
    {
        /// <summary>
        /// 0 for a job that the server does not keep yet.
        /// </summary>
        public long JobID { get; set; }

        public string Name { get; set; }

        public string Action { get; set; }

        public ScheduleSettings JobSchedule { get; set; }

        public string Owner { get; set; }

        /// <summary>
        /// The result of the last run; null where the job has not run.
        /// </summary>
        public string LastResult { get; set; }

        /// <summary>
        /// A new job of the command line, owned by owner, on an enabled daily schedule in the
        /// local time zone.
        /// </summary>
        public static ScheduledJob Create(string action, string owner)
        {
            return new ScheduledJob { Action = action, JobSchedule = new ScheduleSettings { Kind = ScheduleKind.Daily, Enabled = true, TimeZoneID = TimeZoneInfo.Local.Id }, Owner = owner };
        }
    }
}
