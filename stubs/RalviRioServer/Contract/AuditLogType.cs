// Stand-in for the archive server's audit log setting: where it writes its audit log.
namespace RalviRio.Common.Types
{
    public enum AuditLogType
    {
        None,
        EventLog,
        FileSystem
    }
}
