/*
 * Starts the desktop home client. It lets only one instance run for each app file, version and
 * user, picks a start mode from the command line or the Shift key, then finds, creates or flattens
 * the archive folder and opens its database before showing the main form. The data directory is
 * kept in a per-user registry value, except in portable mode, where it is fixed under the base
 * directory. A second instance hands its "/c" arguments to the running one and exits. After the
 * form is shown, a maintenance mode does its work and closes the form; otherwise normal start
 * continues with upgrades, index rebuilds and an update check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using RalviRio.Client;
using RalviRio.Client.Home;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Progress;
using RalviRio.Core;

namespace RalviRio.Home
{
	public static class HomeApplication
	{
		private enum StartMode
		{
			None,
			Config,
			InlineRecovery,
			RecreateRecoveryRecords,
			RepairStoreDatabase
		}

		/// <summary>
		/// Holds the arguments after "/c", set in Run before InternalRun can read them. It is
		/// empty, never null, when "/c" is missing or is the last argument.
		/// </summary>
		private static string[] _homeCommandViaArgs;

		public static void Run(string[] args)
		{
			DebugUiCommands.Initialize();
			AppInitializer.Initialize();
			ClientServices.Initialize(ApplicationHost.Instance);
			SearchBootstrap.Initialize();
			ReportBootstrap.Initialize();
			GuiApp.Initialize();

            // "/openfdb" counts only as the first argument; the next argument is passed on if
            // present, otherwise null.
            if (args != null && args.Length > 0 && args[0] == "/openfdb")
            {
                FdbOpenCommand.Run(args.Length > 1 ? args[1] : null);
                return; // Doesn't need archive etc., so exit out directly
            }

			// Example: args {"/portable", "/c", "open", "x"} gives index 1, so the two trailing
			// items {"open", "x"} are copied. A trailing "/c" with nothing after it fails the
			// bounds test and yields an empty array.
			int indexOfCommandSwitch = Array.IndexOf(args, "/c");
			if (indexOfCommandSwitch >= 0 && indexOfCommandSwitch < args.Length - 1)
			{
				_homeCommandViaArgs = new string[args.Length - indexOfCommandSwitch - 1];
				Array.Copy(args, indexOfCommandSwitch + 1, _homeCommandViaArgs, 0, args.Length - indexOfCommandSwitch - 1);
			}
			else
			{
				_homeCommandViaArgs = new string[0];
			}

			// The name hashes the app file name, version and user, so each user and version gets
			// its own single instance. WaitOne(0) does not block; it returns false at once if
			// another process holds the mutex.
			Mutex applicationMutex = new Mutex(false, GetMutexName());
			if (!applicationMutex.WaitOne(0, false))
			{
				HomeCommandClient.Send(_homeCommandViaArgs);
				return;
			}

			try
			{
				InternalRun(args);
			}
			finally
			{
				// Released in finally, so the mutex is given up even when startup throws.
				applicationMutex.ReleaseMutex();
			}
		}

		private static void InternalRun(string[] args)
		{
			// A program folder named "Application" marks the portable layout, and its parent is
			// the base directory. Example: "D:\Tool\Application" loses its last 12 characters,
			// "\Application", giving "D:\Tool", with data in "D:\Tool\Data".
			string appDir = MSEnv.AppDir.TrimEnd(Path.DirectorySeparatorChar);
			if (appDir.EndsWith(Path.DirectorySeparatorChar.ToString() + "Application", StringComparison.OrdinalIgnoreCase))
			{
				PortableMode.IsPortable = true;
				PortableMode.PortableBaseDirectory = appDir.Substring(0, appDir.Length - "_Application".Length);
				PortableMode.PortableDataDirectory = Path.Combine(PortableMode.PortableBaseDirectory, "Data");
			}
			else if (args.Length >= 1 && args[0] == "/portable")
			{
				// Otherwise a leading "/portable" makes the program folder itself the base
				// directory.
				PortableMode.IsPortable = true;
				PortableMode.PortableBaseDirectory = MSEnv.AppDir;
				PortableMode.PortableDataDirectory = Path.Combine(PortableMode.PortableBaseDirectory, "Data");
			}
			if (PortableMode.IsPortable)
			{
				// The taskbar identity hashes the base directory, so portable copies in different
				// folders are grouped apart.
				string appId = "RalviRio.Portable." + HashHelper.GetSHA1HashHex(Encoding.Unicode.GetBytes(PortableMode.PortableBaseDirectory));
				string exePath = Path.Combine(PortableMode.PortableBaseDirectory, "WeltaRioPortable.exe");
				TaskBarPinning.ConfigureApplicationTaskBarPinning(appId, ProductInfo.GetFullAppName(false), exePath, exePath);
			}

			// Only one mode is chosen. Later checks apply only while the mode is still None, so
			// Shift or a leading "/config" beats every recovery switch, and "/inlinerecovery"
			// beats the other two.
			StartMode startType = StartMode.None;
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift || (args.Length >= 1 && args[0] == "/config"))
			{
				startType = StartMode.Config;
			}
			if (startType == StartMode.None && Array.IndexOf(args, "/inlinerecovery") >= 0)
			{
				startType = StartMode.InlineRecovery;
			}
			if (startType == StartMode.None && Array.IndexOf(args, "/recreaterecoveryrecords") >= 0)
			{
				startType = StartMode.RecreateRecoveryRecords;
			}
			if (startType == StartMode.None && Array.IndexOf(args, "/repairstoredatabase") >= 0)
			{
				startType = StartMode.RepairStoreDatabase;
			}

			byte[] masterKeyPassword;
			// A null database means the user cancelled or the open failed after its error was
			// shown; the program then ends without a main form.
			RalviRioDatabase home = CreateOrOpenDatabase(startType, out masterKeyPassword);
			if (home != null)
			{
				string cachePath;
				if (PortableMode.IsPortable)
				{
					cachePath = Path.Combine(PortableMode.PortableBaseDirectory, "Cache");
				}
				else
				{
					cachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RalviRio Home\\Cache");
				}

				// The session lives for the whole message loop and is disposed when the main form
				// closes and Application.Run returns.
				using (SessionHost connection = new SessionHost(new ClientFactory(), home.FullPath, null, home, null, cachePath, false))
				{
					ClientSession.Current = new ClientInterface(connection);

					MainForm mainForm = new MainForm();
					// The mode and the unlocked password are captured here because maintenance
					// work needs the open session and a shown form.
					mainForm.Shown += (sender, e) => MainFormShown(sender, e, startType, masterKeyPassword);
					Application.Run(mainForm);
				}
			}
		}

		/// <summary>
		/// Returns the opened database, or null on cancel or failure. The password is filled only
		/// for inline recovery, as InternalOpenExistingDatabase decides.
		/// </summary>
		private static RalviRioDatabase CreateOrOpenDatabase(StartMode startType, out byte[] masterKeyPassword)
		{
			masterKeyPassword = null;

			// Cleared after a fresh create, so the new archive opens without the progress dialog.
			bool showProgressDialog = true;

			if (PortableMode.IsPortable)
			{
				try
				{
					if (startType == StartMode.Config)
					{
						if (!ShowConfigDialog()) return null;
					}
					if (!IsDirectoryWithExistingDatabase(PortableMode.PortableDataDirectory))
					{
						InternalCreateNewDatabase(PortableMode.PortableDataDirectory);
						showProgressDialog = false;

						// A just-created archive has nothing to recover, so inline recovery falls
						// back to a normal start.
						if (startType == StartMode.InlineRecovery)
						{
							startType = StartMode.None;
						}
					}
					return InternalOpenExistingDatabase(PortableMode.PortableDataDirectory, startType, out masterKeyPassword, showProgressDialog);
				}
				catch (Exception ex)
				{
					ErrorLogger.Exception("HomeApplication.CreateOrOpenDatabase", ex);
					ConfirmationBox.Exception(null, ex);
					return null;
				}
			}
			else
			{
				// Handles a first start with no stored directory. A default folder is used: under
				// Documents, or under local application data when Documents is not a local path.
				// It is created if missing or empty, and recorded as is otherwise.
				if (startType == StartMode.None && ReadDataDirectoryFromRegistry() == null)
				{
					string dataDirectory = Path.Combine(
						Environment.GetFolderPath(Environment.SpecialFolder.Personal), ProductInfo.GetFullAppName(false));
					if (!DatabaseConnection.IsLocalPath(dataDirectory))
					{
						dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductInfo.GetFullAppName(false));
					}
					if (IsDirectoryNotExistingOrEmpty(dataDirectory))
					{
						try
						{
							InternalCreateNewDatabase(dataDirectory);
							WriteDataDirectoryToRegistry(dataDirectory);
							showProgressDialog = false;
						}
						catch (Exception ex)
						{
							ConfirmationBox.Exception(null, ex);
						}
					}
					else
					{
						// A non-empty default folder is recorded even if it holds no archive; the
						// check below then finds no RalviRioMaster.fdb and shows the config
						// dialog.
						WriteDataDirectoryToRegistry(dataDirectory);
					}
				}

				// The dialog is skipped only when the mode is not Config and the stored directory
				// already holds RalviRioMaster.fdb.
				bool skipShowConfigDialog = CollectionHelper.In(startType, new[] { StartMode.None, StartMode.InlineRecovery, StartMode.RecreateRecoveryRecords, StartMode.RepairStoreDatabase }) && IsDirectoryWithExistingDatabase(ReadDataDirectoryFromRegistry());
				if (!skipShowConfigDialog)
				{
					// When the dialog will be shown, maintenance modes are dropped, so a folder
					// picked by the user opens normally.
					if (CollectionHelper.In(startType, new[] { StartMode.InlineRecovery, StartMode.RecreateRecoveryRecords, StartMode.RepairStoreDatabase }))
					{
						startType = StartMode.None;
					}
				}

				// Loops until an open succeeds, a cancelled login returns null, or the dialog is
				// cancelled. After the first pass the dialog is always shown, so a failed open
				// asks for another folder.
				while (true)
				{
					if (!skipShowConfigDialog && !ShowConfigDialog()) return null;
					skipShowConfigDialog = false;

					try
					{
						return InternalOpenExistingDatabase(ReadDataDirectoryFromRegistry(), startType, out masterKeyPassword, showProgressDialog);
					}
					catch (Exception ex)
					{
						ErrorLogger.Exception("HomeApplication.CreateOrOpenDatabase", ex);
						ConfirmationBox.Exception(null, ex);
					}
				}
			}
		}

		/// <summary>
		/// Returns false on cancel. Portable mode shows the base directory and never writes the
		/// registry.
		/// </summary>
		private static bool ShowConfigDialog()
		{
			string dataDirectoryFromRegistry;
			if (PortableMode.IsPortable)
			{
				dataDirectoryFromRegistry = PortableMode.PortableBaseDirectory;
			}
			else
			{
				dataDirectoryFromRegistry = ReadDataDirectoryFromRegistry();
			}
			using (HomeDataDirectoryDialog dlg = new HomeDataDirectoryDialog(dataDirectoryFromRegistry))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					if (!PortableMode.IsPortable)
					{
						WriteDataDirectoryToRegistry(dlg.Path);
					}

					// Debug mode sends the error log and the connection log to a shared
					// application data folder, and opens that folder in Explorer on Windows NT
					// platforms.
					if (dlg.DebugStartModeSelected)
					{
						string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RalviRio Home Debug Log");
						Directory.CreateDirectory(path);
						ErrorLogger.AddOutput(new FileLogOutput(path));
						ConnectionLog.SetOverrideDirectory(path);
						ConnectionLog.Enabled = true;
						if (Environment.OSVersion.Platform == PlatformID.Win32NT)
						{
							Process.Start("explorer.exe", string.Concat("\"", path, "\""));
						}
						else
						{
							Console.Error.WriteLine("Note: Explorer is not there on this system; the debug log is written to " + path + ".");
						}
					}
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns the new folder, or an empty string when the dialog is cancelled or creation
		/// fails. The folder must be empty and on a fixed or removable drive.
		/// </summary>
		public static string CreateNewArchive()
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = SR.SelectEmptyDirectory;
				dlg.RootFolder = Environment.SpecialFolder.MyComputer;
				dlg.ShowNewFolderButton = true;
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return string.Empty;
				}
				try
				{
					InternalCreateNewDatabase(dlg.SelectedPath);
					WriteDataDirectoryToRegistry(dlg.SelectedPath);
					return dlg.SelectedPath;
				}
				catch (Exception ex)
				{
					ConfirmationBox.Exception(null, ex);
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Records any chosen folder without checking it; opening later throws if it holds no
		/// RalviRioMaster.fdb. Returns an empty string on cancel.
		/// </summary>
		public static string ChooseArchive()
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = SR.SelectExistingArchive;
				dlg.RootFolder = Environment.SpecialFolder.MyComputer;
				dlg.ShowNewFolderButton = false;
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return string.Empty;
				}
				WriteDataDirectoryToRegistry(dlg.SelectedPath);
				return dlg.SelectedPath;
			}
		}

		internal static void WriteDataDirectoryToRegistry(string dataDirectory)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\zaldatix\\RalviRio Home"))
			{
				key.SetValue("Data Directory", dataDirectory);
			}
		}

		/// <summary>
		/// Returns null when the key is missing; otherwise the stored value is normalized before it
		/// is returned.
		/// </summary>
		private static string ReadDataDirectoryFromRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\zaldatix\\RalviRio Home"))
			{
				if (key != null)
				{
					return PathNormalizer.Normalize(key.GetValue("Data Directory") as string);
				}
			}
			return null;
		}

		/// <summary>
		/// True for a missing directory, or for one with no files and no subdirectories.
		/// </summary>
		private static bool IsDirectoryNotExistingOrEmpty(string dataDirectory)
		{
			if (!Directory.Exists(dataDirectory))
			{
				return true;
			}
			DirectoryInfo di = new DirectoryInfo(dataDirectory);
			return di.GetDirectories().Length == 0 && di.GetFiles().Length == 0;
		}

		/// <summary>
		/// The drive type is checked before emptiness, so an unsupported drive fails with its own
		/// message.
		/// </summary>
		private static void InternalCreateNewDatabase(string path)
		{
			RequirePathOkayForRalviRio(path);
			if (!IsDirectoryNotExistingOrEmpty(path))
			{
				throw new Exception(SR.DirectoryNotEmpty);
			}
			RalviRioDatabase.Create(path, ProductInfo.ProductType, Environment.UserName, "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX");
		}

		/// <summary>
		/// Validates the folder, flattens an old nested layout, unlocks the key, then opens the
		/// database and checks its first file group. Returns null if the login is cancelled and
		/// throws on other failures.
		/// </summary>
		private static RalviRioDatabase InternalOpenExistingDatabase(string path, StartMode startType, out byte[] masterKeyPassword, bool showProgressDialog = false)
		{
			masterKeyPassword = null;

			RequirePathOkayForRalviRio(path);
			if (!IsDirectoryWithExistingDatabase(path))
			{
				throw new Exception(SR.DirectoryNotExistingArchive);
			}

			// A missing root RalviRioFileGroup.fdb marks the older nested layout, which is
			// flattened into the archive root here. Inline recovery skips this so a damaged
			// archive is left as found.
			if (startType != StartMode.InlineRecovery && !File.Exists(Path.Combine(path, "RalviRioFileGroup.fdb")))
			{
				// Upgrade scenario - make sure archive has the default file group structure before applying it
				RequireDefaultOrNoFileGroupStructure(Path.Combine(path, "RalviRioMaster.fdb"));

				// Sort files by re-structure depth
				List<FileInfo> reStructuredFileList = new List<FileInfo>();
				string prefix = path.TrimEnd('\\') + "\\";
				// Content files are named by a positive number without leading zeros, such as
				// "42.dat"; index files are "Index" followed by digits.
				Regex reContent = new Regex(@"^([1-9][0-9]*)\.dat$", RegexOptions.IgnoreCase);
				Regex reIndex = new Regex("^Index([0-9]+)\\.dat$", RegexOptions.IgnoreCase);
				foreach (FileInfo fileInfo in new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories))
				{
					string fileName = fileInfo.Name;
					string relativeFilePath = fileInfo.FullName.Substring(prefix.Length);
					bool restructured = false;
					string expectedFilePath = null;
					Match m = reContent.Match(fileName);
					if (m.Success)
					{
						long contentID;
						if (long.TryParse(m.Groups[1].Value, out contentID))
						{
							restructured = true;
							// Example: "42.dat" is expected at "DefaultFileGroup\Content\", then
							// the generated relative folder, then "42.dat". A backslash is added
							// if the generated folder does not end with one.
							expectedFilePath = "DefaultFileGroup\\Content\\" + RelativePathHelper.GenerateRelativePath(contentID);
							if (expectedFilePath[expectedFilePath.Length - 1] != '\\')
							{
								expectedFilePath += '\\';
							}
							expectedFilePath += contentID.ToString() + ".dat";
						}
					}
					else if (reIndex.IsMatch(fileName))
					{
						restructured = true;
						expectedFilePath = "DefaultFileGroup\\" + fileName;
					}
					else if (string.Compare(fileName, @"RalviRioFileGroup.fdb", StringComparison.OrdinalIgnoreCase) == 0)
					{
						restructured = true;
						expectedFilePath = "DefaultFileGroup\\RalviRioFileGroup.fdb";
					}
					else if (string.Compare(fileName, "$ralviriocontent", StringComparison.OrdinalIgnoreCase) == 0)
					{
						fileInfo.Delete();
					}

					// Files already at their expected path go to the end of the list and all
					// others to the front. The moves below walk the list from the end, so files in
					// the expected place reach the root first, and later copies with the same name
					// are left where they are.
					if (restructured)
					{
						if (string.Compare(relativeFilePath, expectedFilePath, StringComparison.OrdinalIgnoreCase) == 0)
						{
							reStructuredFileList.Add(fileInfo);
						}
						else
						{
							reStructuredFileList.Insert(0, fileInfo);
						}
					}
				}

				// Move files
				foreach (string extension in new string[] { ".dat", ".fdb" })
				{
					// .dat files move before .fdb files. A file already in the root has its own
					// path as target; that path exists, so the file stays.
					for (int i = reStructuredFileList.Count - 1; i >= 0; i--)
					{
						if (string.Compare(reStructuredFileList[i].Extension, extension, StringComparison.OrdinalIgnoreCase) == 0)
						{
							string destinationFileName = Path.Combine(path, reStructuredFileList[i].Name);
							if (!File.Exists(destinationFileName))
							{
								File.Move(reStructuredFileList[i].FullName, destinationFileName);
							}
						}
					}
				}
				// This removes only directories left empty by the moves. The root keeps
				// RalviRioMaster.fdb, so it is not deleted.
				DeleteDirectoryIfEmptyRecurse(path);
			}

			// A cancelled login returns null, which callers treat as a quiet stop.
			if (!TryUnlockEncryptionKey(path, out byte[] localMasterKeyPassword))
			{
				return null;
			}
			// The password is handed out only for inline recovery, which passes it to the recovery
			// call once the form is shown.
			if (startType == StartMode.InlineRecovery)
			{
				masterKeyPassword = localMasterKeyPassword;
			}

			RalviRioDatabase result = null;
			// Wrapped in an action so it can run either inside the progress dialog or directly.
			Action action = () =>
			{
				result = RalviRioDatabase.Open(path, ProductInfo.ProductType, null, null, null, localMasterKeyPassword, "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX", startType == StartMode.InlineRecovery, false);
				try
				{
					FileGroupInfo info = result.FileGroupList(false)[0];
					if (info.Error != null)
					{
						// In inline recovery a damaged file group may open; only a missing key or
						// a foreign group is fatal, which matches the test in DoInlineRecovery.
						if (startType != StartMode.InlineRecovery || info.ErrorKind == FileGroupErrorKind.NoEncryptionKey || info.ErrorKind == FileGroupErrorKind.Foreign)
						{
							throw new Exception(SR.FileGroupOpenFailed(info.Error));
						}
					}
				}
				catch
				{
					// The half-opened database is disposed and nulled before rethrowing, so no
					// open instance is returned.
					DisposeHelper.DisposeAndNull(ref result);
					throw;
				}
			};
			if (showProgressDialog)
			{
				HomeUpgradeProgressDialog.ShowProgressDialog(1000, action);
			}
			else
			{
				action.Invoke();
			}
			return result;
		}

		/// <summary>
		/// Returns false only when the login is cancelled or the recovery dialog does not end with
		/// OK. With no key file, an unprotected key, or any other login result, it returns true
		/// with a null password.
		/// </summary>
		private static bool TryUnlockEncryptionKey(string path, out byte[] masterKeyPassword)
		{
			string databaseKeyFile = Path.Combine(path, RalviRioDatabase.DatabaseKeyFileName);
			if (!File.Exists(databaseKeyFile))
			{
				masterKeyPassword = null;
				return true;
			}
			KeyFile key = KeyFile.FromKeyFile(databaseKeyFile);
			if (key.MasterKeyIsPasswordProtected)
			{
				switch (HomeLoginDialog.ShowLogin(null, key, out masterKeyPassword))
				{
				case DialogResult.OK:
					return true;
				case DialogResult.Cancel:
					return false;
				case DialogResult.Retry:
					// Retry opens the recovery dialog, and its result alone decides success.
					return HomeLoginRecoveryDialog.ShowRecovery(null, key, out masterKeyPassword) == DialogResult.OK;
				}
			}
			masterKeyPassword = null;
			return true;
		}

		/// <summary>
		/// Rebuilds each search index that needs it; after start, and from Home's General page.
		/// </summary>
		internal static void CheckSearchIndex(IWin32Window mainForm)
		{
			// Each index that needs a rebuild gets its own cancelable progress dialog, run one
			// after another.
			var indexInfoList = ClientSession.Current.Intf.IndexList();
			foreach (IndexInfo indexInfo in indexInfoList)
			{
				// A cancelled rebuild is ignored, and other errors are shown without stopping the
				// loop.
				if (IndexNeedsRebuild(indexInfo))
				{
					try
					{
						TerminalSimpleProgressDialog.Run(
							mainForm,
							indexInfoList[0].Version != 2 ? SR.PerformingUpgrade : SR.RebuildingSearchIndex, 
							true,
							terminalID =>
							{
								ClientSession.Current.Intf.IndexRebuild(terminalID, indexInfo.FolderFullName, indexInfo.FileGroupID);
								return null;
							});
					}
					catch (ServerCancelledException) {
					}
					catch (Exception ex)
					{
						ConfirmationBox.Exception(mainForm, ex);
					}
				}
			}
		}

		/// <summary>
		/// Version 2 is the only index format accepted; any other version, or a missing or
		/// flagged index, needs a rebuild.
		/// </summary>
		internal static bool IndexNeedsRebuild(IndexInfo indexInfo)
		{
			return !indexInfo.FileExists || indexInfo.RebuildRecommended || indexInfo.RebuildRequired || indexInfo.Version != 2;
		}

		/// <summary>
		/// Runs when the form is first shown, on the UI thread. Maintenance modes do their work and
		/// close the form. Otherwise the steps run in order: upgrade, index check, first-run
		/// dialog, update check, the "/c" command, then the command listener.
		/// </summary>
		private static void MainFormShown(object sender, EventArgs e, StartMode startType, byte[] masterKeyPassword)
		{
			var mainForm = (MainForm)sender;

			// Check file group
			var info = ClientSession.Current.Intf.FileGroupList(false)[0];
			switch (startType)
			{
			case StartMode.InlineRecovery:
				DoInlineRecovery(mainForm, info, masterKeyPassword);
				return;
			case StartMode.RecreateRecoveryRecords:
				RecreateRecoveryRecords(mainForm, info);
				return;
			case StartMode.RepairStoreDatabase:
				RepairStoreDatabase(mainForm, info);
				return;
			}

			// Perform upgrades
			if (info.NeedsUpgrade.HasValue)
			{
				// A null or false NeedsUpgrade skips the upgrade; declining the prompt closes the
				// form, which ends the program.
				if (info.NeedsUpgrade.Value)
				{
					if (!ConfirmationBox.Confirm(mainForm, SR.ArchiveNeedsUpgrade))
					{
						mainForm.Close();
						return;
					}
					TerminalProgressDialog.Run(null, (terminalID) => { ClientSession.Current.Intf.FileGroupUpgrade(terminalID, 1); return null; }, "HomeApplication_Upgrade", false);
					var workerCompletedNotifier = sender as IWorkerManagerHost;
					if (workerCompletedNotifier != null)
					{
						workerCompletedNotifier.NotifyWorkerCompleted();
					}
				}
			}

			// Check search index
			CheckSearchIndex(mainForm);

			// Show first-run configuration dialog if the version has changed
			HomeApplicationSettings settings = new HomeApplicationSettings(ClientSession.Current.GlobalProperties);
			// Comparing against the stored version shows the dialog on first start and after each
			// version change. The new version is stored only after the dialog returns.
			if (settings.LastKnownMSVersion != MSEnv.AppVersion)
			{
				HomeFirstRunConfigDialog.ShowFirstRunConfigDialog(mainForm);
				settings.LastKnownMSVersion = MSEnv.AppVersion;
			}

			// Check for update
			if (ClientSession.Current.Intf.UpdateCheckGetEnabled().GetValueOrDefault())
			{
				// The update check runs off the UI thread, and a positive result is marshalled
				// back with Invoke. The form can close between those checks and the call, so
				// ObjectDisposedException is ignored.
				FormInvokeHelper.CreateSafeThread(() =>
				{
					if (ClientSession.Current.Intf.ServerCheckForUpdates())
					{
						try
						{
							var form = sender as IWorkerManagerHost;
							if (form != null && mainForm.IsHandleCreated && !mainForm.Disposing && !mainForm.IsDisposed)
							{
								mainForm.Invoke(new MethodInvoker(() => form.NotifyWorkerCompleted()));
							}
						}
						catch (ObjectDisposedException)
						{
						}
					}
				}).Start();
			}

			// Now run command immediately
			if (_homeCommandViaArgs.Length > 0)
			{
				// The "/c" arguments run only after all the startup steps above, and before the
				// listener for other instances is started.
				mainForm.ExecuteHomeCommand(_homeCommandViaArgs);
			}

			// Start listening for other commands
			new HomeCommandServerForMainForm(mainForm).Start();
		}

		/// <summary>
		/// The repair runs only when the file group has no error; the form is closed either way,
		/// which ends the maintenance start.
		/// </summary>
		private static void RepairStoreDatabase(MainForm mainForm, FileGroupInfo info)
		{
			if (info.ErrorKind == FileGroupErrorKind.None)
			{
				TerminalProgressDialog.Run(
					mainForm,
					(terminalID) =>
					{
						ClientSession.Current.Intf.StoreRepairDatabase(terminalID, info.FileGroupID);
						return null;
					},
					"HomeApplication_RepairStoreDatabase",
					false);
			}
			else
			{
				ConfirmationBox.Error(mainForm, SR.FileGroupOpenFailed(info.Error));
			}
			mainForm.Close();
		}

		/// <summary>
		/// Follows the same pattern as RepairStoreDatabase, but recreates the recovery records
		/// instead.
		/// </summary>
		private static void RecreateRecoveryRecords(MainForm mainForm, FileGroupInfo info)
		{
			if (info.ErrorKind == FileGroupErrorKind.None)
			{
				TerminalProgressDialog.Run(
					mainForm,
					(terminalID) =>
					{
						ClientSession.Current.Intf.StoreRecreateRecoveryRecord(terminalID, info.FileGroupID);
						return null;
					},
					"HomeApplication_RecreateRecoveryRecords",
					false);
			}
			else
			{
				ConfirmationBox.Error(mainForm, SR.FileGroupOpenFailed(info.Error));
			}
			mainForm.Close();
		}

		private static void DoInlineRecovery(MainForm mainForm, FileGroupInfo info, byte[] masterKeyPassword)
		{
			// Recovery is tried for every error kind except a missing key or a foreign group;
			// those are shown as errors instead.
			if (info.ErrorKind != FileGroupErrorKind.NoEncryptionKey && info.ErrorKind != FileGroupErrorKind.Foreign)
			{
				TerminalProgressDialog.Run(
					mainForm,
					(terminalID) =>
					{
						ClientSession.Current.Intf.StoreRecoverHome(terminalID, masterKeyPassword);
						return null;
					},
					"HomeApplication_FileGroupRecovery",
					false);
			}
			else
			{
				ConfirmationBox.Error(mainForm, SR.FileGroupOpenFailed(info.Error));
			}
			mainForm.Close();
		}

		private static void RequirePathOkayForRalviRio(string path)
		{
			// Any DriveInfo failure leaves the type Unknown, so the path is rejected. Only fixed
			// and removable drives pass, and CD-ROM drives get a separate message.
			DriveType dt = DriveType.Unknown;
			try
			{
				dt = new DriveInfo(path).DriveType;
			}
			catch { }
			if (dt != DriveType.Fixed && dt != DriveType.Removable)
			{
				if (dt == DriveType.CDRom)
				{
					throw new Exception(SR.DriveTypeNotSupportedCdrom);
				}
				throw new Exception(SR.DriveTypeNotSupported);
			}
		}

		private static bool IsDirectoryWithExistingDatabase(string dataDirectory)
		{
			// An archive is recognized only by RalviRioMaster.fdb in the folder; a null path
			// returns false.
			return dataDirectory != null && Directory.Exists(dataDirectory) && File.Exists(Path.Combine(dataDirectory, @"RalviRioMaster.fdb"));
		}

		/// <summary>
		/// Passes when FileGroup has no rows, or exactly one row whose path is
		/// "~/DefaultFileGroup". Two or more rows, or a single row with another path, throw.
		/// </summary>
		private static void RequireDefaultOrNoFileGroupStructure(string path)
		{
			bool hasDefaultFileGroupStructure = false;
			using (DatabaseConnection connection = new DatabaseConnection(path))
			{
				using (DatabaseTransaction transaction = connection.CreateTransaction(false))
				{
					using (FbCommand cmd = connection.CreateCommand(transaction))
					{
						cmd.CommandText = "SELECT Path FROM FileGroup";
						using (FbDataReader reader = cmd.ExecuteReader())
						{
							if (reader.Read())
							{
								hasDefaultFileGroupStructure = reader.GetString(0) == "~/DefaultFileGroup";
								if (reader.Read())
								{
									hasDefaultFileGroupStructure = false;
								}
							}
							else
							{
								hasDefaultFileGroupStructure = true;
							}
						}
					}
					transaction.Commit();
				}
			}
			if (!hasDefaultFileGroupStructure)
			{
				throw new Exception(SR.ArchiveDoesNotHaveDefaultStructure);
			}
		}

		/// <summary>
		/// Deletes a directory if and only if it is empty recursively.
		/// </summary>
		/// <returns><c>true</c> if the directory is empty; otherwise - <c>false</c>.</returns>
		private static bool DeleteDirectoryIfEmptyRecurse(string directory)
		{
			// Children are handled first, and a directory is deleted only when every child was
			// deleted and it holds no files. Example: with a\b empty and a\c\x.dat present, b is
			// deleted while c and a stay.
			if (!Directory.Exists(directory)) return true;
			DirectoryInfo info = new DirectoryInfo(directory);
			bool deleteDirectory = true;
			foreach (DirectoryInfo childInfo in info.GetDirectories())
			{
				deleteDirectory &= DeleteDirectoryIfEmptyRecurse(childInfo.FullName);
			}
			if (deleteDirectory && info.GetFiles().Length == 0)
			{
				info.Delete(false);
				return true;
			}
			return false;
		}

		public static string GetContextIdentifier()
		{
			// Hashes the lowercase app file name, version and user name with SHA-1 and writes the
			// result as 40 lowercase hex characters. The mutex and pipe names share this value, so
			// instances match only for the same user and version.
			byte[] hash = new SHA1CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(MSEnv.AppFileName.ToLowerInvariant() + "|" + MSEnv.AppVersion + "|" + Environment.UserName));
			StringBuilder stb = new StringBuilder();
			foreach (byte b in hash)
			{
				stb.Append(b.ToString("x2"));
			}
			return stb.ToString();
		}

		public static string GetPipeName()
		{
			return "WeltaRio.Pipe." + GetContextIdentifier();
		}

		public static string GetMutexName()
		{
			return "WeltaRio.Mutex." + GetContextIdentifier();
		}
	}
}
