/*
 * Runs the client launcher and supplies its audit log backends. The first command-line word picks
 * GUI or command mode. Launcher.Run merges command-line arguments with registry settings and
 * stored credentials, logs in over RpcClient, stores the session in Session.Current and runs
 * MainForm until it closes. FileSystemAuditLogProvider writes audit events into encrypted daily
 * log files, rolling to a new file by date and size, and reads them back with filters. Smaller
 * helpers read the personal name, manage saved search criteria in server user data, and register
 * debug console commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RalviRio.Client;
using RalviRio.Common.DebugUI;
using RalviRio.Common.Dialogs;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;
using RalviRio.Core;
using Rebex.Security;

/// <summary>
/// Writes audit events to encrypted files named by date and index in one directory, and reads them
/// back. A lock file in that directory is acquired in the constructor and held until Dispose.
/// _syncObj serializes writing, reading and disposal. At most one log file is open at a time,
/// tracked by _currentLogFileDate, _currentLogFileIndex, _currentLogFile and _currentLogFileWriter;
/// Close clears all four together.
/// </summary>
internal sealed class FileSystemAuditLogProvider : IAuditLogProvider, IDisposable
{
	/// <summary>
	/// A file whose length has reached this value is not written to again; the next event goes to a
	/// file with a higher index.
	/// </summary>
	private const long SizeThreshold = 100 * 1024 * 1024; // 100 MB

	private string _path;

	private FileLock _fslock;

	private byte[] _encryptionkey;

	private object _syncObj;

	private bool _isDisposed;

	/// <summary>
	/// Has a value exactly when _currentLogFile is open, so WriteEvent may read
	/// _currentLogFile.Length whenever this is set.
	/// </summary>
	private DateTime? _currentLogFileDate;

	private int? _currentLogFileIndex;

	private Stream _currentLogFile;

	private LogFileWriter _currentLogFileWriter;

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
		this._encryptionkey = encryptionkey;
		this._path = path;
		// Creates the directory if it is missing; the lock file must be placed inside it.
		Directory.CreateDirectory(this._path);
		this._fslock = new FileLock(Path.Combine(this._path, "RalviRioFileSystemAuditLog.lock"), "Audit Log", string.Format("RalviRio Process with PID {0} on {1}", Process.GetCurrentProcess().Id, Environment.MachineName));
		// Acquired before any file is opened, so a second provider on the same directory fails
		// here. The description string names this process and machine as the owner.
		this._fslock.Acquire();
		this._syncObj = new object();
		this._isDisposed = false;
	}

	void IDisposable.Dispose()
	{
		lock (this._syncObj)
		{
			// Closes the log file before releasing the lock. After _isDisposed is set, WriteEvent
			// and ReadEvents throw ObjectDisposedException.
			this.Close();
			ObjectHelper.DisposeAndNull(ref this._fslock);
			this._isDisposed = true;
		}
	}

	private void Close()
	{
		// Flushes the writer before the stream under it is disposed, so buffered records reach the
		// file. Resetting the date makes the next WriteEvent open a file again.
		if (this._currentLogFileWriter != null)
		{
			this._currentLogFileWriter.Flush();
			this._currentLogFileWriter = null;
		}
		ObjectHelper.DisposeAndNull(ref this._currentLogFile);
		this._currentLogFileDate = null;
		this._currentLogFileIndex = null;
	}

	private static string CreateFileName(DateTime date, int index)
	{
		// In a .NET custom format string, "c" is not a specifier, so it is copied literally. Names
		// look like c<date>_<index>.log, and the leading c marks the file as encrypted for
		// ReadEvents.
		return date.ToString("cyyyy-MM-dd", CultureInfo.InvariantCulture) + "_" + index.ToString(CultureInfo.InvariantCulture) + ".log";
	}

	private static string CreateFileSearchPattern(DateTime date)
	{
		return date.ToString("cyyyy-MM-dd", CultureInfo.InvariantCulture) + "_*.log";
	}

	AuditFileInfo[] IAuditLogProvider.GetFileList()
	{
		// Lists the whole directory as one logical entry covering every top-level .log file, both
		// encrypted and unencrypted.
		return new AuditFileInfo[]
		{
			new AuditFileInfo
			{
				LogicalPath = "Audit Log",
				PhysicalPath = this._path,
				PhysicalNamePattern = "*.log",
				Recursive = false
			}
		};
	}

	void IAuditLogProvider.WriteEvent(DateTime timestamp, string eventType, string userName, bool success, string[] propertyNames, string[] propertyValues)
	{
		lock (this._syncObj)
		{
			if (this._isDisposed)
			{
				throw new ObjectDisposedException("FileSystemAuditLogProvider");
			}
			DateTime date = timestamp.Date;
			// Opens a new file on the first write, when the event's calendar date differs from the
			// open file's date, or when the open file has reached SizeThreshold. The date comes
			// from the event timestamp, not the clock, so events with mixed dates switch files
			// back and forth.
			if (!this._currentLogFileDate.HasValue || this._currentLogFileDate.Value != date || this._currentLogFile.Length >= SizeThreshold)
			{
				this.Close();
				int fileIndex = 1;
				// Finds the highest index already used for this date, starting from 1. The
				// substring cuts off the 12-character prefix and the 4-character ".log": for an
				// 18-character name ending in "_12.log", Substring(12, 2) gives "12".
				// NumberStyles.None rejects signs and spaces, so names that are not plain digits
				// are ignored.
				foreach (FileInfo fileInfo in new DirectoryInfo(this._path).GetFiles(FileSystemAuditLogProvider.CreateFileSearchPattern(date), SearchOption.TopDirectoryOnly))
				{
					int existingIndex;
					if (int.TryParse(fileInfo.Name.Substring("cyyyy-MM-dd_".Length, fileInfo.Name.Length - "cyyyy-MM-dd_.log".Length), NumberStyles.None, CultureInfo.InvariantCulture, out existingIndex))
					{
						fileIndex = Math.Max(fileIndex, existingIndex);
					}
				}
				string fileName = Path.Combine(this._path, FileSystemAuditLogProvider.CreateFileName(date, fileIndex));
				// Reuses the highest-index file unless it is already full. For example, with _1
				// and _2 present and _2 at 100 MB, writing moves on to _3.
				if (File.Exists(fileName) && new FileInfo(fileName).Length >= SizeThreshold)
				{
					fileIndex++;
					fileName = Path.Combine(this._path, FileSystemAuditLogProvider.CreateFileName(date, fileIndex));
				}
				// Tries to open the file at most twice. If the first attempt fails, for example
				// because the file cannot be opened or decrypted, the index is bumped and the next
				// file is tried. A second failure is rethrown with the state cleared.
				bool retried = false;
				while (this._currentLogFileWriter == null)
				{
					try
					{
						// Set before opening so the state looks like an open file. If opening
						// fails, Close in the catch resets these values, and the invariant on
						// _currentLogFileDate holds again.
						this._currentLogFileDate = new DateTime?(date);
						this._currentLogFileIndex = fileIndex;
						// FileShare.Read lets other handles read the file while it is open here
						// for writing.
						FileStream logFileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
						try
						{
							// Wraps the raw file in an XtsStream keyed with _encryptionkey, so
							// everything LogFileWriter writes is encrypted. If the wrapper cannot
							// be built, the raw FileStream is disposed here because nothing else
							// owns it yet.
							this._currentLogFile = new XtsStream(logFileStream, this._encryptionkey, XtsSettings.XtsStreamDefaultSettings);
						}
						catch
						{
							logFileStream.Dispose();
							throw;
						}
						this._currentLogFileWriter = new LogFileWriter(this._currentLogFile);
					}
					catch (Exception ex)
					{
						Logger.Exception("FileSystemAuditLogProvider.WriteEvent:OpenOrCreateLogFile", ex);
						this.Close();
						if (retried)
						{
							throw;
						}
						fileIndex++;
						fileName = Path.Combine(this._path, FileSystemAuditLogProvider.CreateFileName(date, fileIndex));
						retried = true;
					}
				}
			}
			EventProperties eventProperties = new EventProperties();
			// Pairs names and values by position; propertyValues is read at the same indexes as
			// propertyNames.
			for (int j = 0; j < propertyNames.Length; j++)
			{
				eventProperties[propertyNames[j]] = propertyValues[j];
			}
			// Each record has three fields in a fixed order: event type, user name, SUCCESS or
			// FAILURE. ReadEventsFromStream reads them back by these positions, and the properties
			// go in as the payload.
			this._currentLogFileWriter.Write(timestamp, new string[]
			{
				eventType,
				userName,
				success ? "SUCCESS" : "FAILURE"
			}, eventProperties.Serialize());
		}
	}

	void IAuditLogProvider.ReadEvents(DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, bool? filterSuccess, Func<AuditEvent, bool> callback)
	{
		lock (this._syncObj)
		{
			if (this._isDisposed)
			{
				throw new ObjectDisposedException("FileSystemAuditLogProvider");
			}
			// Closes the open log file first, so its buffered records are flushed before it is
			// read. The next WriteEvent reopens a file because the date was cleared.
			this.Close();
			DateTime firstDate = fromTimestampIncluding.Date;
			// Turns the exclusive end timestamp into the last file date worth opening. An end at
			// exactly midnight of day D gives D-1, because nothing on day D is included. An end at
			// 10:30 on day D gives D.
			DateTime lastDate = (toTimestampExcluding.Date == toTimestampExcluding) ? toTimestampExcluding.Date.AddDays(-1.0).Date : toTimestampExcluding.Date;
			string filterSuccessString = (filterSuccess.HasValue ? (filterSuccess.Value ? "SUCCESS" : "FAILURE") : null);
			// Scans every .log file, encrypted or not. ReadEvents(FileInfo) skips files whose
			// dates fall outside the range, and files are read in the order the directory listing
			// returns them.
			FileInfo[] files = new DirectoryInfo(this._path).GetFiles("*.log", SearchOption.TopDirectoryOnly);
			foreach (FileInfo fileInfo in files)
			{
				// Gives a pending cancellation a chance to stop the scan between files.
				CancellationHelper.SafeToCancel();
				// A false result means the callback asked to stop, so no further files are read.
				if (!this.ReadEvents(fileInfo, firstDate, lastDate, fromTimestampIncluding, toTimestampExcluding, filterEventType, filterUserName, filterSuccessString, callback))
				{
					return;
				}
			}
		}
	}

	private bool ReadEvents(FileInfo fileInfo, DateTime firstInterestingDate, DateTime lastInterestingDate, DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, string filterSuccessString, Func<AuditEvent, bool> callback)
	{
		// A leading "c" marks a file written by this provider and therefore XTS-encrypted. Other
		// files are read as plain streams.
		bool encrypted = fileInfo.Name.StartsWith("c");
		string prefix = (encrypted ? "c" : "");
		DateTime t;
		// Files whose names do not start with a parsable date after the optional prefix, or whose
		// dates fall outside the range, are skipped and count as success. Events inside a matching
		// file are still filtered by exact timestamp in LogReader.
		if (fileInfo.Name.Length >= (prefix + "yyyy-MM-dd").Length && DateTime.TryParseExact(fileInfo.Name.Substring(prefix.Length, "yyyy-MM-dd".Length), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out t) && t >= firstInterestingDate && t <= lastInterestingDate)
		{
			try
			{
				Stream stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (encrypted)
				{
					try
					{
						// On a wrapper failure the plain FileStream is disposed before rethrowing,
						// because the using block below has not taken ownership yet.
						stream = new XtsStream(stream, this._encryptionkey, XtsSettings.XtsStreamDefaultSettings);
					}
					catch
					{
						stream.Dispose();
						throw;
					}
				}
				using (stream)
				{
					if (!this.ReadEventsFromStream(stream, fromTimestampIncluding, toTimestampExcluding, filterEventType, filterUserName, filterSuccessString, callback))
					{
						return false;
					}
				}
			}
			catch (LogReadException ex)
			{
				ExceptionFormatter.PreserveStackTraceBeforeRethrow(ex);
				// Only LogReadException is wrapped, adding the file name and encryption flag to
				// the message. Other exceptions, such as IO errors, pass through unchanged.
				throw new Exception(string.Format("An error occurred while reading the log file {0} (encrypted={1}). {2}", fileInfo.Name, encrypted, ExceptionFormatter.Format(ex)), ex);
			}
		}
		return true;
	}

	private bool ReadEventsFromStream(Stream fs, DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, string filterSuccessString, Func<AuditEvent, bool> callback)
	{
		// LogReader is given the timestamp bounds, so only records inside the requested range are
		// returned here.
		LogReader logReader = new LogReader(fs, fromTimestampIncluding, toTimestampExcluding);
		while (logReader.Read())
		{
			// Records with fewer than the three fields written by WriteEvent are skipped silently.
			if (logReader.FieldCount >= 3)
			{
				string eventType = logReader.ReadField(0);
				string userName = logReader.ReadField(1);
				string successString = logReader.ReadField(2);
				// A null filter matches every value. Otherwise the match is exact and
				// case-sensitive, and the success filter compares against "SUCCESS" or "FAILURE".
				if (filterEventType == null || eventType == filterEventType)
				{
					if (filterUserName == null || userName == filterUserName)
					{
						if (filterSuccessString == null || successString == filterSuccessString)
						{
							AuditEvent auditEvent = new AuditEvent(logReader.Timestamp, eventType, userName, successString == "SUCCESS", logReader.ReadPayload());
							// The callback returns false to stop, and that result travels up
							// through every caller to end the whole read.
							if (!callback(auditEvent))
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

/// <summary>
/// Sends audit events to the Windows event log as formatted text. It cannot read events back and
/// exposes no files.
/// </summary>
internal sealed class WindowsEventLogAuditLogProvider : IAuditLogProvider, IDisposable
{
	void IDisposable.Dispose()
	{
	}

	void IAuditLogProvider.WriteEvent(DateTime timestamp, string eventType, string userName, bool success, string[] propertyNames, string[] propertyValues)
	{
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
		StringBuilder stringBuilder = new StringBuilder();
		// eventType must be the name of an AuditEventType member. Otherwise Enum.Parse throws
		// before the try block, and the event is not written anywhere.
		stringBuilder.AppendLine(AuditEventDescriptions.Get((AuditEventType)Enum.Parse(typeof(AuditEventType), eventType)).DescriptionEN);
		stringBuilder.AppendLine();
		stringBuilder.AppendLine("OriginalTimestamp:\t" + timestamp.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
		stringBuilder.AppendLine("IdentityUserName:\t" + userName);
		stringBuilder.AppendLine("ActivityType:\t" + eventType + " " + (success ? "(Success)" : "(Failure)"));
		for (int i = 0; i < propertyNames.Length; i++)
		{
			stringBuilder.AppendLine(propertyNames[i].ToString() + ":\t" + (propertyValues[i] ?? string.Empty));
		}
		try
		{
			// Successful events are written as Information and failures as Error, under the
			// "Auditing" source.
			EventLogWriter.WriteEntry(EventLogWriter.GetSourceName("Auditing"), stringBuilder.ToString(), success ? EventLogEntryType.Information : EventLogEntryType.Error, 0);
		}
		catch (Exception ex)
		{
			// If the event log cannot be written, the same text goes to the application log, so
			// the event is not lost silently.
			Logger.Exception("WindowsEventLogAuditLogProvider.WriteEvent", ex);
			Logger.Info("Audit $ $", new object[]
			{
				success,
				stringBuilder.ToString()
			});
		}
	}

	void IAuditLogProvider.ReadEvents(DateTime fromTimestampIncluding, DateTime toTimestampExcluding, string filterEventType, string filterUserName, bool? filterSuccess, Func<AuditEvent, bool> callback)
	{
		throw new NotSupportedException("The Windows event log provider does not support reading events.");
	}

	AuditFileInfo[] IAuditLogProvider.GetFileList()
	{
		return new AuditFileInfo[0];
	}
}

/// <summary>
/// Logs the client in and runs the main window. Run reads the arguments, merges them with registry
/// settings, decides whether a login dialog is needed, builds and authenticates an RpcClient, and
/// publishes it as Session.Current. LauncherExecutablePath is set from argument x and is used later
/// for the server config lookup and for restarting.
/// </summary>
internal static class Launcher
{
	public static string LauncherExecutablePath;

	public static void Run(string[] args_)
	{
		CommandLineArgs commandLineArgs = new CommandLineArgs(args_);
		// Argument s is required. The registry server name still takes precedence over it below.
		string serverName = StringUtil.Normalize(commandLineArgs.RequireArgument("s"));
		int? authenticationValue = StringUtil.ToInt32(commandLineArgs["a"]);
		// Any value of a other than Windows, including a missing one, counts as Standard. This
		// only decides whether u and p are read; the mode actually used comes from
		// connectionSettings.Auth.
		AuthMode authMode = (AuthMode)authenticationValue.GetValueOrDefault();
		if (authMode != AuthMode.Windows)
		{
			authMode = AuthMode.Standard;
		}
		string userNameArgument = null;
		string passwordArgument = null;
		if (authMode == AuthMode.Standard)
		{
			userNameArgument = StringUtil.Normalize(commandLineArgs["u"]);
			if (userNameArgument != null)
			{
				// A user name without a password is rejected. A password without a user name is
				// ignored, because p is only read after u.
				passwordArgument = StringUtil.Normalize(commandLineArgs["p"]);
				if (passwordArgument == null)
				{
					throw new Exception("Either both user name and password or none have to be specified.");
				}
			}
		}
		string connectionOption = StringUtil.Normalize(commandLineArgs["t"]);
		string rememberText = StringUtil.Normalize(commandLineArgs["r"]);
		bool? rememberPasswordArgument;
		// Only "0" and "1" fix the remember-password choice. Anything else leaves it open, so the
		// login dialog can let the user change it.
		switch (rememberText)
		{
			case "0":
				rememberPasswordArgument = new bool?(false);
				break;
			case "1":
				rememberPasswordArgument = new bool?(true);
				break;
			default:
				rememberPasswordArgument = null;
				break;
		}
		string languageArgument = StringUtil.Normalize(commandLineArgs["l"]);
		LauncherExecutablePath = StringUtil.Normalize(commandLineArgs["x"]);
		ConnectionSettings connectionSettings = ConnectionSettings.CreateFromRegistry();
		if (LauncherExecutablePath != null && TaskBarPinning.IsAvailable)
		{
			TaskBarPinning.ConfigureApplicationTaskBarPinning(TaskBarPinning.Client, AppState.GetFullClientName(), LauncherExecutablePath, LauncherExecutablePath);
		}
		// Registry settings win over command-line arguments for server name, language and
		// remember-password.
		string effectiveServerName = connectionSettings.ServerName ?? serverName;
		string language = connectionSettings.Language ?? languageArgument;
		bool? presetRememberPassword = connectionSettings.RememberPassword;
		bool? rememberPassword = presetRememberPassword.HasValue ? presetRememberPassword : rememberPasswordArgument;
		AuthMode authentication = connectionSettings.Auth;
		string userName = userNameArgument;
		string password = passwordArgument;
		if (effectiveServerName == null)
		{
			throw new InvalidOperationException("serverName cannot be null.");
		}
		ConnectionManager.InitializeNonInteractive(connectionSettings, connectionOption);
		AppState.ServerConfigExecutablePath = GetServerConfigExecutablePath();
		// No dialog for Windows authentication, or for Standard when both user and password came
		// from the arguments. This is decided before stored credentials are read, so stored
		// credentials only prefill the dialog.
		bool showLoginDialog = authentication != AuthMode.Windows && (authentication != AuthMode.Standard || userName == null || password == null);
		bool isNotHttps = !effectiveServerName.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
		if (authentication == AuthMode.Standard && userName == null && password == null)
		{
			LoginStorage.Read(out var storedUserName, out var storedPassword);
			if (storedUserName != null)
			{
				userName = storedUserName;
				// When the remember choice is still open (null), the stored password is used.
				if (storedPassword != null && (rememberPassword ?? true))
				{
					password = storedPassword;
				}
			}
		}
		// With a local server, no credentials from any source, and RalviRioServerConfig.exe next
		// to the launcher, the user name and password default to "admin".
		if (effectiveServerName == "localhost" && authentication == AuthMode.Standard && userName == null && password == null && AppState.ServerConfigExecutablePath != null)
		{
			userName = "admin";
			password = "admin";
		}
		if (!isNotHttps && authentication == AuthMode.Windows)
		{
			throw new ServerException(RalviRio.Common.SR.ServerDoesNotSupportWindowsAuthentication);
		}
		CultureHelper.InitializeCulture(language);
		LoginDialog.Options options = LoginDialog.Options.None;
		if (!rememberPassword.HasValue)
		{
			options |= LoginDialog.Options.CanChangeRememberPassword;
		}
		if (language == null)
		{
			options |= LoginDialog.Options.CanChangeLanguage;
		}
		RpcClient rpcClient = null;
		// The dialog may already create and return an authenticated client in rpcClient.
		// Cancelling it ends Run without starting the UI.
		if (showLoginDialog && !LoginDialog.ShowDialog(null, effectiveServerName, ref userName, ref password, ref rememberPassword, options, ref rpcClient))
		{
			return;
		}
		try
		{
			if (rpcClient == null)
			{
				try
				{
					var isWindowsAuth = authentication == AuthMode.Windows;

					MSBinaryString passwordHash = isWindowsAuth ? RpcClient.WindowsAuthentication(effectiveServerName, ref userName) : RpcClient.PasswordAuthentication(effectiveServerName, ref userName, password, true, null, out bool isPasswordWeak, out rememberText);
					rpcClient = new RpcClient(effectiveServerName, passwordHash, userName, false, isWindowsAuth ? ClientIdentificationTypes.WindowsAuthenticationWithOSIdentity : ClientIdentificationTypes.Default, null)
					{
						RemoteCertificateValidationCallback = ConnectionManager.GetRemoteCertificateValidationCallback()
					};
				}
				catch
				{
					// When a failure was caused by certificate validation, that exception is
					// thrown in place of the wrapped one, so the user sees the certificate
					// problem.
					if (ConnectionManager.LastCaughtCertificateValidationException != null)
					{
						throw ConnectionManager.LastCaughtCertificateValidationException;
					}
					throw;
				}
			}
			rpcClient.AuthenticateAndInitialize();
			AppState.ProductType = rpcClient.ServerEnvironmentInfo.ProductType;
		}
		catch (Exception ex)
		{
			// Any failure in login or initialization disposes the client and ends Run after one
			// error dialog. The local admin hint is added only when the server config executable
			// exists.
			ObjectHelper.DisposeAndNull(ref rpcClient);
			string message;
			if (ex is ServerLoginFailedException && AppState.ServerConfigExecutablePath != null)
			{
				message = ExceptionFormatter.Format(ex) + Environment.NewLine + Environment.NewLine + RalviRio.Client.SR.LoginLocalhostAdminAdminHint;
			}
			else if (ex is LoginDelayedException)
			{
				message = ExceptionFormatter.Format(ex);
				if (AppState.ServerConfigExecutablePath != null)
				{
					message = message + Environment.NewLine + Environment.NewLine + RalviRio.Client.SR.LoginLocalhostAdminAdminHint;
				}
			}
			else if (ex is LoginDisabledBySafeModeException)
			{
				message = RalviRio.Client.SR.LoginErrorSafeModeActive;
			}
			else
			{
				message = ExceptionFormatter.Format(ex);
			}
			Dialogs2.Exception(null, ex, message);
			return;
		}
		// Saves credentials only when the dialog was shown and no credentials came from the
		// arguments. The password is kept only for Standard authentication with remember-password
		// on; otherwise only the user name is saved.
		if (showLoginDialog && userNameArgument == null && passwordArgument == null)
		{
			if (authentication == AuthMode.Standard && rememberPassword.GetValueOrDefault())
			{
				LoginStorage.Write(userName, password);
			}
			else
			{
				LoginStorage.Write(userName, null);
			}
		}
		rpcClient.RetryTimeout = 60;
		// While the connection is lost, ConnectionLostForm is shown, and it is hidden again on
		// reconnect.
		rpcClient.Disconnected += RpcClientDisconnected;
		rpcClient.Reconnected += RpcClientReconnected;
		Session.Current = rpcClient;
		AppState.UniqueID = () => Session.Current.GlobalProperties.ReadString("msuid");
		// Blocks until the main form closes. A restart request then starts either the requested
		// program or the launcher again with /connect and the s argument.
		Application.Run(new MainForm());
		if (GuiRunner.Restart)
		{
			if (GuiRunner.RestartFileName != null)
			{
				Process.Start(new ProcessStartInfo(GuiRunner.RestartFileName, GuiRunner.RestartArguments)
				{
					UseShellExecute = true
				});
				return;
			}
			Process.Start(new ProcessStartInfo(LauncherExecutablePath, ArgumentEscaper.EscapeAndQuoteArgumentsIfRequired(new string[]
			{
				"/connect",
				serverName
			}))
			{
				UseShellExecute = true
			});
		}
	}

	/// <summary>
	/// Returns the path of RalviRioServerConfig.exe in the launcher's directory, or null when the
	/// launcher path is unknown or the file is absent. Several login decisions in Run depend on
	/// this being non-null.
	/// </summary>
	private static string GetServerConfigExecutablePath()
	{
		if (LauncherExecutablePath != null)
		{
			string path = Path.Combine(Path.GetDirectoryName(LauncherExecutablePath), "RalviRioServerConfig.exe");
			if (File.Exists(path))
			{
				return path;
			}
		}
		return null;
	}

	private static void RpcClientDisconnected(object sender, EventArgs e)
	{
		ConnectionLostForm.DoShow();
	}

	private static void RpcClientReconnected(object sender, EventArgs e)
	{
		ConnectionLostForm.DoHide();
	}
}

internal static class LoginStorage
{
	/// <summary>
	/// The stored user name is normalized; the password is returned as stored.
	/// </summary>
	public static void Read(out string userName, out string password)
	{
		CredentialStore credentialStore = new CredentialStore(CredentialStore.CredentialScope.Enterprise);
		userName = StringUtil.Normalize(credentialStore[CredentialStore.ClientLoginUsernameKey, true]);
		password = credentialStore[CredentialStore.ClientLoginPasswordKey, true];
	}

	public static void Write(string userName, string password)
	{
		CredentialStore credentialStore = new CredentialStore(CredentialStore.CredentialScope.Enterprise);
		// Clears the authentication entry before writing, so an earlier authentication value
		// cannot outlive new credentials. A null password removes any stored one.
		credentialStore[CredentialStore.ClientLoginAuthenticationKey, true] = null;
		credentialStore[CredentialStore.ClientLoginUsernameKey, true] = userName;
		credentialStore[CredentialStore.ClientLoginPasswordKey, true] = password;
	}
}

internal sealed class Program
{
	[STAThread]
	public static int Main(string[] args_)
	{
		// Sets SEM_FAILCRITICALERRORS, so Windows reports critical errors to this process instead
		// of showing a system message box.
		ErrorModes.SetErrorMode(ErrorModes.SetErrorModeFlags.SEM_FAILCRITICALERRORS);
		MSEnv.Initialize();
		// The first argument chooses GUI or command mode, and the rest are passed on. A missing or
		// unknown mode returns exit code 1.
		if (args_.Length == 0)
		{
			return 1;
		}
		string command = args_[0];
		string[] commandArgs = new string[args_.Length - 1];
		Array.Copy(args_, 1, commandArgs, 0, commandArgs.Length);
		switch (command)
		{
		case "gui":
			return GuiRunner.GuiMain(commandArgs);
		case "cmd":
			return CommandRunner.Main_(commandArgs);
		default:
			return 1;
		}
	}
}

internal static class PersonalName
{
	/// <summary>
	/// Home products use a stored global personalization name. Otherwise the order is the full
	/// name, then the user name unless it starts with "$", then an empty string.
	/// </summary>
	public static string GetName()
	{
		if (AppState.ProductType == ProductType.Home)
		{
			return Session.Current.StoreGetGlobalProperty("public.personalization.name");
		}
		UserInfo userInfo = Session.Current.UserInfo;
		if (!string.IsNullOrEmpty(userInfo.FullName))
		{
			return userInfo.FullName;
		}
		if (!userInfo.UserName.StartsWith("$", StringComparison.Ordinal))
		{
			return userInfo.UserName;
		}
		return "";
	}

	public static bool CanSetName()
	{
		return AppState.ProductType == ProductType.Home;
	}

	/// <summary>
	/// Only Home products can set the name; elsewhere this returns false and stores nothing.
	/// </summary>
	public static bool SetName(string value)
	{
		if (PersonalName.CanSetName())
		{
			Session.Current.StoreSetGlobalProperty("public.personalization.name", value, null);
			return true;
		}
		return false;
	}
}

/// <summary>
/// Pairs a type with constructor-style arguments. Args is null when the one-argument constructor is
/// used.
/// </summary>
internal sealed class TypeWithArgs
{
	private Type _type;

	private object[] _args;

	public TypeWithArgs(Type type)
	{
		this._type = type;
		this._args = null;
	}

	public TypeWithArgs(Type type, object[] args)
	{
		this._type = type;
		this._args = args;
	}

	public Type Type
	{
		get
		{
			return this._type;
		}
	}

	public object[] Args
	{
		get
		{
			return this._args;
		}
	}
}

internal sealed class SearchFolderKey
{
	private string _name;

	public SearchFolderKey(string name)
	{
		this._name = name;
	}

	public string Name
	{
		get
		{
			return this._name;
		}
	}
}

/// <summary>
/// Manages the current user's saved search criteria, stored as named server user data entries under
/// "SearchCriteria".
/// </summary>
internal static class SearchFolders
{
	public static IEnumerable<SearchFolderKey> EnumSearchFolders()
	{
		List<string> list = new List<string>(Session.Current.Intf.UserDataList(Session.Current.UserName, "SearchCriteria"));
		// Sorts names case-insensitively in the current culture, so the list order can vary with
		// the UI culture.
		list.Sort((string a, string b) => string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase));
		foreach (string name in list)
		{
			yield return new SearchFolderKey(name);
		}
	}

	public static MessageSearchCriteria Load(SearchFolderKey searchFolderKey, bool fixDateRange)
	{
		string serialized = StringUtil.Normalize(Session.Current.Intf.UserDataLoad(Session.Current.UserName, "SearchCriteria", searchFolderKey.Name));
		// Returns null when the stored entry normalizes to null, for example when it is missing.
		if (serialized == null)
		{
			return null;
		}
		MessageSearchCriteria messageSearchCriteria = MessageSearchCriteria.Deserialize(serialized);
		// When requested, date ranges in the loaded criteria are evaluated against the local time
		// zone before they are returned.
		if (fixDateRange)
		{
			messageSearchCriteria.EvaluateDateRange(TimeZoneInfo.Local);
			messageSearchCriteria.EvaluateArchiveDateRange(TimeZoneInfo.Local);
		}
		return messageSearchCriteria;
	}

	public static bool InteractiveSaveAs(IWin32Window owner, MessageSearchCriteria searchCriteria)
	{
		string name = InputBox.Show(owner, RalviRio.Client.SR.ExSearchSaveCriteriaPrompt, false);
		if (name == null)
		{
			return false;
		}
		// Saving under an existing name needs confirmation, and declining leaves the existing
		// entry unchanged.
		if (Array.IndexOf<string>(Session.Current.Intf.UserDataList(Session.Current.UserName, "SearchCriteria"), name) != -1 && !Dialogs2.Confirm(owner, RalviRio.Client.SR.ExSearchConfirmOverwrite(name)))
		{
			return false;
		}
		string serialized = searchCriteria.SerializeAsString();
		Session.Current.Intf.UserDataSave(Session.Current.UserName, "SearchCriteria", name, serialized);
		return true;
	}

	public static bool InteractiveRename(IWin32Window owner, SearchFolderKey searchFolderKey)
	{
		string name = searchFolderKey.Name;
		if (name == null)
		{
			return false;
		}
		string textNew = InputBox.Show(owner, RalviRio.Client.SR.ExSearchRenameCriteriaPrompt, name, false);
		if (textNew == null)
		{
			return false;
		}
		// Keeping the same name counts as no change, and nothing is written.
		if (name == textNew)
		{
			return false;
		}
		if (Array.IndexOf<string>(Session.Current.Intf.UserDataList(Session.Current.UserName, "SearchCriteria"), textNew) != -1 && !Dialogs2.Confirm(owner, RalviRio.Client.SR.ExSearchConfirmOverwrite(textNew)))
		{
			return false;
		}
		// The copy under the new name is saved before the old entry is deleted, so a failure
		// between the two calls leaves both entries rather than neither.
		string serialized = Session.Current.Intf.UserDataLoad(Session.Current.UserName, "SearchCriteria", name);
		Session.Current.Intf.UserDataSave(Session.Current.UserName, "SearchCriteria", textNew, serialized);
		Session.Current.Intf.UserDataDelete(Session.Current.UserName, "SearchCriteria", name);
		return true;
	}

	public static bool InteractiveDelete(IWin32Window owner, SearchFolderKey searchFolderKey)
	{
		string name = searchFolderKey.Name;
		if (name == null)
		{
			return false;
		}
		if (!Dialogs2.Confirm(owner, RalviRio.Client.SR.ExSearchConfirmDeleteCriteria(name)))
		{
			return false;
		}
		Session.Current.Intf.UserDataDelete(Session.Current.UserName, "SearchCriteria", name);
		return true;
	}
}

internal static class DebugCommands
{
	public static void Initialize()
	{
		// Registers the debug console commands; each opens a diagnostic window or runs a setup
		// step.
		ConsoleRegistry.Register("x-mailbox-ui", new ConsoleCommand(DebugCommands.DoXMailboxUI));
		ConsoleRegistry.Register("x-server-worker-ui", new ConsoleCommand(DebugCommands.DoXServerWorkerUI));
		ConsoleRegistry.Register("x-html-sanitizer-ui", new ConsoleCommand(DebugCommands.DoXHtmlSanitizerUI));
		ConsoleRegistry.Register("x-create-datev-ema-profile", new ConsoleCommand(DebugCommands.DoXCreateDatevProfile));
	}

	private static void DoXMailboxUI(ConsoleOutput console, CommandLineArgs args)
	{
		new MailboxUI().Show();
	}

	private static void DoXServerWorkerUI(ConsoleOutput console, CommandLineArgs args)
	{
		new ServerWorkerUI().Show();
	}

	private static void DoXHtmlSanitizerUI(ConsoleOutput console, CommandLineArgs args)
	{
		new HtmlSanitizerUI().Show();
	}

	private static void DoXCreateDatevProfile(ConsoleOutput console, CommandLineArgs args)
	{
		// Adds the default sent-items folders, then opens the Archive page with the setup object.
		// This expects the first open form to be the MainForm.
		DefaultSentItemsSetup defaultSentItemsSetup = new DefaultSentItemsSetup(new SessionAdapter(Session.Current));
		defaultSentItemsSetup.AddDefaultSentItemsFolders();
		(Application.OpenForms[0] as MainForm).OpenPage(PageKind.Archive, new object[]
		{
			'I',
			defaultSentItemsSetup
		});
	}
}
