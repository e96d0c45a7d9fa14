/*
 * Writes audit events to XTS-encrypted daily log files in one directory and reads them back with
 * filters. Each write goes to the file for the event's day, named with a "c" prefix, the date and
 * a running index, and moves to the next index once a file reaches 100 MiB. A lock file taken in
 * the constructor is held until Dispose, and writes, reads and Dispose all run under one lock
 * object. Reading first closes the open write file, then scans each .log file whose name date
 * falls in the range, decrypting those with the "c" prefix.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

using Rebex.Security;

internal sealed class FileSystemAuditLogProvider : AuditLogProvider, IDisposable
{
	// -----------------------------------------------------------------------------------------
	private const long SizeThreshold = 100 * 1024 * 1024; // 100 MiB
	private string _path;
	private ProcessFileLock _fslock;
	private byte[] _encryptionkey;

	private object _syncObj;
	private bool _isDisposed;
	/// <summary>
	/// Day and index of the open file; null whenever no file is open, which makes the next write
	/// open one.
	/// </summary>
	private DateTime? _currentLogFileDate;
	private int? _currentLogFileIndex;
	private Stream _currentLogFile;
	private AuditLogFileWriter _currentLogFileWriter;
	
	//------------------------------------------------------------------------------------------
	public FileSystemAuditLogProvider(string path, byte[] encryptionkey)
	{
		if (path == null)
		{
			throw new ArgumentNullException("path");
		}
		if (encryptionkey == null)
		{
			throw new ArgumentNullException("encryptionkey");
		}

		_encryptionkey = encryptionkey;

		_path = path;
		Directory.CreateDirectory(_path);
		
		_fslock = new ProcessFileLock(Path.Combine(_path, "RalviRioFileSystemAuditLog.lock"), "Audit Log", string.Format("RalviRio Process with PID {0} on {1}", Process.GetCurrentProcess().Id, Environment.MachineName));
		// The lock file in the log directory names this process and machine; it is released only
		// in Dispose.
		_fslock.Acquire();

		_syncObj = new object();
		_isDisposed = false;
	}
	
	//------------------------------------------------------------------------------------------
	void IDisposable.Dispose()
	{
		lock (_syncObj)
		{
			Close();
			ObjectDisposer.DisposeAndNull(ref _fslock);
			// From here on, writes and reads throw ObjectDisposedException.
			_isDisposed = true;
		}
	}
	
	//------------------------------------------------------------------------------------------
	private void Close()
	{
		// The writer is flushed before its stream is disposed so buffered records reach the file.
		if (_currentLogFileWriter != null) { _currentLogFileWriter.Flush(); _currentLogFileWriter = null; }
		ObjectDisposer.DisposeAndNull(ref _currentLogFile);
		_currentLogFileDate = null;
		_currentLogFileIndex = null;
	}
	
	//------------------------------------------------------------------------------------------
	private static string CreateFileName(DateTime date, int index)
	{
		// The leading c is not a date specifier and is copied as is, marking the file as encrypted
		// for ReadEvents; index 3 gives a name ending in "_3.log".
		return date.ToString("cyyyy-MM-dd", CultureInfo.InvariantCulture) + "_" + index.ToString(CultureInfo.InvariantCulture) + ".log";
	}

	//------------------------------------------------------------------------------------------
	private static string CreateFileSearchPattern(DateTime date)
	{
		return date.ToString("cyyyy-MM-dd", CultureInfo.InvariantCulture) + "_*.log";
	}

	//----------------------------------------------------------------------------------------------
	LogFileSource[] AuditLogProvider.GetFileList()
	{
		LogFileSource fi = new LogFileSource();
		fi.LogicalPath = "Audit Log";
		fi.PhysicalPath = _path;
		fi.PhysicalNamePattern = "*.log";
		fi.Recursive = false;
		return new LogFileSource[] { fi };
	}

	void AuditLogProvider.WriteEvent(DateTime timestamp, string eventType, string userName, bool success, string[] propertyNames, string[] propertyValues)
	{
		lock (_syncObj)
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException("FileSystemAuditLogProvider");
			}
			
			DateTime date = timestamp.Date;
			
			// Reopens when no file is open, the event falls on another day, or the open file
			// reached the size limit; Length is only read when a file is open.
			if (!_currentLogFileDate.HasValue || _currentLogFileDate.Value != date || _currentLogFile.Length >= SizeThreshold)
			{
				Close();
				
				int index = 1;

				// Starts from the highest index present for that day: the text between the
				// 12-character prefix and ".log" is parsed, so a name ending "_7.log" yields 7,
				// and names with signs or other characters fail NumberStyles.None and are ignored.
				foreach (FileInfo fi in new DirectoryInfo(_path).GetFiles(CreateFileSearchPattern(date), SearchOption.TopDirectoryOnly))
				{
					if (int.TryParse(fi.Name.Substring("cyyyy-MM-dd_".Length, fi.Name.Length - "cyyyy-MM-dd_.log".Length), NumberStyles.None, CultureInfo.InvariantCulture, out var fi_index))
					{
						index = Math.Max(index, fi_index);
					}
				}
				string path = Path.Combine(_path, CreateFileName(date, index));
				// The highest file is reused while below 100 MiB, otherwise the next index is
				// used.
				if (File.Exists(path))
				{
					FileInfo fi = new FileInfo(path);
					if (fi.Length >= SizeThreshold)
					{
						index++;
						path = Path.Combine(_path, CreateFileName(date, index));
					}
				}

				bool firstCatch = false;
				// Opening is tried at most twice: a failure is logged, the state closed and the
				// next index tried, and a second failure is rethrown.
				while (_currentLogFileWriter == null)
				{
					try
					{
						_currentLogFileDate = date;
						_currentLogFileIndex = index;

						FileStream logFileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
						try
						{
							// If wrapping fails, the raw file stream is disposed here because
							// nothing else owns it yet.
							_currentLogFile = new XtsStream(logFileStream, _encryptionkey, XtsDefaults.XtsStreamDefaultSettings);
						}
						catch
						{
							logFileStream.Dispose();
							throw;
						}
						_currentLogFileWriter = new AuditLogFileWriter(_currentLogFile);
					}
					catch (Exception ex)
					{
						ErrorLogger.Exception("FileSystemAuditLogProvider.WriteEvent:OpenOrCreateLogFile", ex);
						Close();
						if (firstCatch)
						{
							throw;
						}

						index++;
						path = Path.Combine(_path, CreateFileName(date, index));
						firstCatch = true;
					}
				}
			}
			
			AuditPropertyCollection values = new AuditPropertyCollection();
			// propertyValues is indexed by the length of propertyNames, so it must be at least as
			// long.
			for (int i = 0; i < propertyNames.Length; i++)
			{
				values[propertyNames[i]] = propertyValues[i];
			}
			
			// These three leading fields are read back by position in ReadEventsFromStream.
			_currentLogFileWriter.Write(timestamp, new string[] { eventType, userName, success ? "SUCCESS" : "FAILURE" }, values.Serialize());
		}
	}

	void AuditLogProvider.ReadEvents(DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, bool? filterSuccess, Func<AuditEventRecord, bool> callback)
	{
		lock (_syncObj)
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException("FileSystemAuditLogProvider");
			}

			// Files are opened below with FileShare.Read, which conflicts with an open write
			// handle, so the write file is closed; the next write reopens it.
			Close();

			DateTime firstInterestingDate = fromTimestampIncluding.Date;
			DateTime lastInterestingDate;
			// An exclusive end at midnight needs no file for that day: an end at the start of day
			// D stops at D minus one, while an end later on day D includes D.
			if (toTimestampExcluding.Date == toTimestampExcluding)
			{
				lastInterestingDate = toTimestampExcluding.Date.AddDays(-1).Date;
			}
			else
			{
				lastInterestingDate = toTimestampExcluding.Date;
			}

			string filterSuccessString;
			if (filterSuccess.HasValue)
			{
				filterSuccessString = filterSuccess.Value ? "SUCCESS" : "FAILURE";
			}
			else
			{
				filterSuccessString = null;
			}

			foreach (FileInfo fileInfo in new DirectoryInfo(_path).GetFiles("*.log", SearchOption.TopDirectoryOnly))
			{
				CancellationCheck.SafeToCancel();
				// False means the callback asked to stop, so the remaining files are skipped.
				if (!ReadEvents(fileInfo, firstInterestingDate, lastInterestingDate, fromTimestampIncluding, toTimestampExcluding, filterEventType, filterUserName, filterSuccessString, callback))
				{
					break;
				}
			}
		}
	}
	
	//-----------------------------------------------------------------------------------
	private bool ReadEvents(FileInfo fileInfo, DateTime firstInterestingDate, DateTime lastInterestingDate, DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, string filterSuccessString, Func<AuditEventRecord, bool> callback)
	{
		// Files without the c prefix are read as plain streams.
		bool encrypted = fileInfo.Name.StartsWith("c");
		string prefix = encrypted ? "c" : "";

		// Names too short, without a parseable date or outside the day range are skipped by
		// returning true, so the scan goes on.
		if (fileInfo.Name.Length < (prefix + "yyyy-MM-dd").Length)
		{
			return true;
		}
		if (!DateTime.TryParseExact(fileInfo.Name.Substring(prefix.Length, "yyyy-MM-dd".Length), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var logFileDate))
		{
			return true;
		}
		if (logFileDate < firstInterestingDate || logFileDate > lastInterestingDate)
		{
			return true;
		}
		
		try
		{
			Stream stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
			if (encrypted)
			{
				try
				{
					stream = new XtsStream(stream, _encryptionkey, XtsDefaults.XtsStreamDefaultSettings);
				}
				catch
				{
					stream.Dispose();
					throw;
				}
			}
			using (stream)
			{
				return ReadEventsFromStream(stream, fromTimestampIncluding, toTimestampExcluding, filterEventType, filterUserName, filterSuccessString, callback);
			}
		}
		catch (AuditLogReadException ex)
		{
			// Read errors are rethrown with the file name and encryption flag added, keeping the
			// original as the inner exception.
			ExceptionFormatter.PreserveStackTraceBeforeRethrow(ex);
			throw new Exception(string.Format("An error occurred while reading the log file {0} (encrypted={1}). {2}", fileInfo.Name, encrypted, ExceptionFormatter.Format(ex)), ex);
		}
	}
	
	//-----------------------------------------------------------------------------------
	private bool ReadEventsFromStream(Stream fs, DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, string filterSuccessString, Func<AuditEventRecord, bool> callback)
	{
		AuditLogFileReader reader = new AuditLogFileReader(fs, fromTimestampIncluding, toTimestampExcluding);
		
		while (reader.Read())
		{
			// Records with fewer than three fields are skipped; filters compare exactly, and a
			// null filter accepts every value.
			if (reader.FieldCount >= 3)
			{
				string eventType = reader.ReadField(0);
				string userName = reader.ReadField(1);
				string successString = reader.ReadField(2);
				
				if (filterEventType == null || eventType == filterEventType)
				{
					if (filterUserName == null || userName == filterUserName)
					{
						if (filterSuccessString == null || successString == filterSuccessString)
						{
							AuditEventRecord entry = new AuditEventRecord(reader.Timestamp, eventType, userName, successString == "SUCCESS", reader.ReadPayload());
							if (!callback(entry))
							{
								return false;
							}
						}
					}
				}
			}
		}
		
		return true;
	}
}
