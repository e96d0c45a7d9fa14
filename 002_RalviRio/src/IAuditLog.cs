/*
 * Audit log that writes events with parallel property name and value arrays, reads them back by
 * time range and optional type, user and success filters through a callback, and deletes its log
 * files for a given date.
 */
using System;

internal interface IAuditLog : IDisposable
{
    void WriteEvent(DateTime timestamp, string eventType, string userName, bool success, string[] propertyNames, string[] propertyValues);

    void ReadEvents(DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, bool? filterSuccess, Func<EventRecord, bool> callback);

    System.Collections.Generic.IEnumerable<(string FilePath, Exception Exception)> DeleteLogFilesFor(DateTime date);

    DateTime GetOldestLogFileDate();

    LogFileInfo[] GetFileList();
}
