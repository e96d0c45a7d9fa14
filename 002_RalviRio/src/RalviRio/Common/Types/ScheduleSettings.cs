using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace RalviRio.Common.Types
{
    public enum ScheduleKind
    {
        Once,
        Daily,
        Weekly,
        Monthly,
        Interval
    }

    /// <summary>
    /// When a job runs: at Time of day, once (on Date), daily, weekly (on Days), monthly (on
    /// MonthDay, or with MonthlyWeek 1 to 4 on the first to fourth of Days in the month, 5 on the
    /// last), or every IntervalMinutes from Time on.
    /// </summary>
    [Serializable]
    public sealed class ScheduleSettings
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ScheduleSettings));

        public ScheduleKind Kind { get; set; }

        public bool Enabled { get; set; }

        public string TimeZoneID { get; set; }

        public DateTime? Date { get; set; }

        /// <summary>
        /// Only its time of day counts.
        /// </summary>
        public DateTime? Time { get; set; }

        public DayOfWeek[] Days { get; set; } = new DayOfWeek[0];

        public int MonthlyWeek { get; set; }

        public int MonthDay { get; set; }

        public int IntervalMinutes { get; set; }

        /// <summary>
        /// The name of the client's message (AdminTools.SR) for the setting that the kind needs and
        /// that is missing; null where the schedule is complete.
        /// </summary>
        public string Check()
        {
            if (Kind == ScheduleKind.Once && Date == null)
                return "JobSchedulerDlgDateMissing";
            if (Time == null)
                return "JobSchedulerDlgTimeMissing";
            if (Kind == ScheduleKind.Weekly && Days.Length == 0)
                return "JobSchedulerDlgDayOfWeekMissing";
            if (Kind == ScheduleKind.Monthly && MonthlyWeek == 0 && (MonthDay < 1 || MonthDay > 31))
                return "JobSchedulerDlgDailyMonthlyDayMissing";
            if (Kind == ScheduleKind.Monthly && MonthlyWeek != 0 && Days.Length == 0)
                return "JobSchedulerDlgInvalidMonthlyWeekDaySchedule";
            if (Kind == ScheduleKind.Interval && IntervalMinutes < 1)
                return "JobSchedulerDlgIntervalMissing";
            return null;
        }

        /// <summary>
        /// The first run after the moment (local time); null where the schedule is disabled or
        /// incomplete, or has no run left.
        /// </summary>
        public DateTime? NextRun(DateTime after)
        {
            if (!Enabled || Check() != null)
                return null;
            DateTime first = (Kind == ScheduleKind.Once ? Date.Value.Date : after.Date) + Time.Value.TimeOfDay;
            if (Kind == ScheduleKind.Once)
                return first > after ? first : (DateTime?)null;
            if (Kind == ScheduleKind.Interval)
                return first > after ? first : first.AddMinutes(((int)(after - first).TotalMinutes / IntervalMinutes + 1) * IntervalMinutes);
            // A month holds each day of the month and weekday within a year and a week.
            for (DateTime run = first; run < first.AddDays(400); run = run.AddDays(1))
            {
                if (run > after && OccursOn(run))
                    return run;
            }
            return null;
        }

        private bool OccursOn(DateTime day)
        {
            switch (Kind)
            {
                case ScheduleKind.Weekly:
                    return Days.Contains(day.DayOfWeek);
                case ScheduleKind.Monthly:
                    if (MonthlyWeek == 0)
                        return day.Day == MonthDay;
                    return Days.Contains(day.DayOfWeek) && (MonthlyWeek == 5 ? day.AddDays(7).Month != day.Month : (day.Day - 1) / 7 + 1 == MonthlyWeek);
                default:
                    return true;
            }
        }

        public string SerializeAsString()
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        public static ScheduleSettings Deserialize(string serialized)
        {
            using (StringReader reader = new StringReader(serialized))
                return (ScheduleSettings)serializer.Deserialize(reader);
        }
    }
}
