/*
 * Writes each audit event as one formatted text entry to the Windows event log; reading is not
 * supported, no log files are listed, and Dispose does nothing.
 */
using System;
using System.Diagnostics;
using System.Text;
using RalviRio.Common.Types;

internal sealed class WindowsEventLogAuditLogProvider : AuditLogProvider, IDisposable
{
	//------------------------------------------------------------------------------------------
	void IDisposable.Dispose()
	{
	}

	//------------------------------------------------------------------------------------------
	void AuditLogProvider.WriteEvent(DateTime timestamp, string eventType, string userName, bool success, string[] propertyNames, string[] propertyValues)
	{

		// eventType is checked by Enum.Parse below, which throws if it is null or not an
		// AuditEventType name; all checks run before anything is written.
		if (userName == null)
		{
			throw new ArgumentNullException("userName");
		}
		if (propertyNames == null)
		{
			throw new ArgumentNullException("propertyNames");
		}
		if (propertyValues == null)
		{
			throw new ArgumentNullException("propertyValues");
		}
		if (propertyValues.Length != propertyNames.Length)
		{
			throw new ArgumentOutOfRangeException("propertyValues");
		}

		StringBuilder sb = new StringBuilder();
		// The entry starts with the English description of the event type and a blank line, then
		// one tab-separated line per field and property, with null values written as empty text.
		sb.AppendLine(AuditEventTypeInfo.Get((AuditEventType)Enum.Parse(typeof(AuditEventType), eventType)).DescriptionEN);
		sb.AppendLine();
		sb.AppendLine("OriginalTimestamp:\t" + timestamp.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
		sb.AppendLine("IdentityUserName:\t" + userName);
		sb.AppendLine("ActivityType:\t" + eventType + " " + (success ? "(Success)" : "(Failure)"));
		for (int idx = 0; idx < propertyNames.Length; idx++)
		{
			sb.AppendLine(propertyNames[idx].ToString() + ":\t" + (propertyValues[idx] ?? string.Empty));
		}

		try
		{
			// Successful events become Information entries, failures become Error entries.
			EventLogEntryType eventLogType = success ? EventLogEntryType.Information : EventLogEntryType.Error;
			EventLogWriter.WriteEntry(EventLogWriter.GetSourceName("Auditing"), sb.ToString(), eventLogType, 0);
		}
		catch (Exception ex)
		{
			// When the event log write fails, the error and the full entry text go to the error
			// log instead and the caller sees no exception.
			ErrorLogger.Exception("WindowsEventLogAuditLogProvider.WriteEvent", ex);
			ErrorLogger.Info("Audit $ $", new object[] { success, sb.ToString() });
		}
	}

	//-----------------------------------------------------------------------------------
	void AuditLogProvider.ReadEvents(DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, bool? filterSuccess, Func<AuditEventRecord, bool> callback)
	{
		throw new NotSupportedException("The Windows event log provider does not support reading events.");
	}

	//----------------------------------------------------------------------------------------------
	LogFileSource[] AuditLogProvider.GetFileList()
	{
		return new LogFileSource[0];
	}

}
