/*
 * Editor for a scheduled job and an optional profile type character, with a validity check.
 */
using RalviRio.Common.Types;

internal interface JobEditor
{
    ScheduledJob Job { set; get; }

    char? ProfileType { set; get; }

    bool CheckValidity();
}
