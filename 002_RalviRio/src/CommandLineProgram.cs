/*
 * Runs the console client. It initialises the core in command-line mode and can redirect console
 * output to a file. It then connects and authenticates against the server and invokes the command
 * named after the first "/c", "-c" or "--c" switch, passing it the remaining arguments. Any
 * failure from connecting through running the command is logged, printed in red and sets ExitCode
 * to 1. ConsoleTaskHost also writes to this shared field when a worker does not succeed. Whenever
 * a current connection exists, the session is logged out before the exit code is returned, and the
 * redirect file is disposed in the finally block.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using RalviRio.Core;
using RalviRio.Common.Types;

/// <summary>
/// A coordinator for command line programs
/// </summary>
internal static class CommandLineProgram
{
	#region Main
	/// <summary>
	/// Runs the command line client and returns the exit code
	/// </summary>
	public static int Main_(string[] args)
	{
		AppEnvironment.Environment = Env.CmdLine;

		// Stays Unknown until a connection succeeds, when it is replaced by the server's product
		// type.
		AppEnvironment.ProductType = ProductType.Unknown;
		AppEnvironment.MaybeLoadClientBranding();
		CoreComponents.Initialize_NoCloudServer();

		// Set again after core initialisation, so command-line mode is the value in force from
		// here on even if the calls above changed it.
		AppEnvironment.Environment = Env.CmdLine;

		CommandArgs arguments = new CommandArgs(args);
		StreamWriter sw = null;

		try
		{
			// Redirect console output to a file
			string outputFile = arguments["o"];
			if (outputFile != null)
			{
				// Both placeholders use the same timestamp; at 09:03:07, "{TIME}" becomes
				// "090307", and "{DATE}" becomes eight digits of year, month and day.
				DateTime dt = DateTime.Now;
				outputFile = outputFile.Replace("{DATE}", dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
				outputFile = outputFile.Replace("{TIME}", dt.ToString("HHmmss", CultureInfo.InvariantCulture));

				try
				{
					// Overwrites any existing file as UTF-8; with AutoFlush each console write
					// reaches the file at once.
					sw = new StreamWriter(outputFile, false, System.Text.Encoding.UTF8);

					sw.AutoFlush = true;
					Console.SetOut(sw);
				}
				catch
				{
					// A failed redirect is not fatal; output simply stays on the normal console.
					Console.WriteLine("WARNING: Unable to set console output.");
				}
			}

			// The "nologo" switch suppresses the version banner.
			if (!arguments.ArgumentSpecified("nologo"))
			{
				Console.WriteLine(string.Format("\r\n*******************************************************************\r\n\r\n      RalviRio Command Line Client\r\n\r\n      Version {0}\r\n\r\n*******************************************************************\r\n", MSEnv.AppVersion));
			}

			ConfigInit.Initialize();
			OfflineConnection.Initialize(null);
			ClientInit.Initialize();

			try
			{
				// Check server name and credentials from command line
				string serverName = arguments["h"];
				string passkey = arguments["pkv3"];

				string username, password;
				// Credentials come either from a stored credential reference or from the "u" and
				// "p" switches.
				ReadCredentialsFromArgs(arguments, out username, out password);

				// Read settings from registry; a configured server name takes precedence
				ServerSettings registry = ServerSettings.CreateFromRegistry();
				// A server name in the registry wins; the "h" switch is used only when the
				// registry has none.
				serverName = registry.ServerName ?? serverName;

				// Set UI to configured language
				if (registry.Language == "(System)")
				{
					Localization.InitializeCulture(Thread.CurrentThread.CurrentUICulture.Name);
				}
				else
				{
					Localization.InitializeCulture(registry.Language);
				}

				// Set authentication mode
				LoginOptions.AuthenticationMode authMode = LoginOptions.AuthenticationMode.Standard;
				// Windows authentication drops any command-line credentials; username is passed by
				// ref below, so authentication may fill it in.
				if (registry.Auth == AuthenticationMethodUsed.Windows)
				{
					password = null;
					username = null;
					authMode = LoginOptions.AuthenticationMode.Windows;
				}

				ConnectionSettings.InitializeNonInteractive(registry, passkey);

				MSBinaryString passkeyValue;
				if (authMode == LoginOptions.AuthenticationMode.Windows)
				{
					passkeyValue = ServerConnection.WindowsAuthentication(serverName, ref username);
				}
				else
				{
					passkeyValue = ServerConnection.PasswordAuthentication(serverName, ref username, password, true, null, out _, out _);
				}

				// OK, connect!
				ServerConnection connection = new ServerConnection(serverName, passkeyValue, username, false, authMode, (CultureInfo)null);

				// If authentication or initialisation fails, the connection is disposed before the
				// exception reaches the outer handler.
				try
				{
					connection.RemoteCertificateValidationCallback = ConnectionSettings.GetRemoteCertificateValidationCallback();
					connection.AuthenticateAndInitialize();
					AppEnvironment.ProductType = connection.ServerEnvironmentInfo.ProductType;
				}
				catch
				{
					MiscUtil.DisposeAndNull(ref connection);
					throw;
				}

				// Compares the command-line password, which is null under Windows authentication,
				// so this check applies only to standard logins.
				if (username == "admin" && password == "admin" && connection.Intf.SessionGetUserIsAdmin())
				{
					throw new NotSupportedException("The default admin password is not allowed. Please change the password through the GUI first.");
				}

				// Enable automatic retries
				connection.RetryTimeout = 60;

				// Set as current connection
				ServerContext.Current = connection;

				AppEnvironment.UniqueID = delegate()
				{
					return ServerContext.Current.GlobalProperties.ReadString("msuid");
				};

				bool commandLineComplete = false;

				// The bound leaves room for the command name, so a trailing "/c" is ignored. For
				// args {"/c", "archive", "--id=5"}, the command is "archive" and the leftover is
				// {"--id=5"}.
				for (int i = 0; i < args.Length - 1; i++)
				{
					string switchToken = args[i];

					if (switchToken == "/c" || switchToken == "-c" || switchToken == "--c")
					{
						string command = args[i + 1];
						string[] leftoverArgs = new string[args.Length - i - 2];
						if (leftoverArgs.Length > 0)
						{
							Array.Copy(args, i + 2, leftoverArgs, 0, leftoverArgs.Length);
						}

						// A non-interactive host is used, so key presses do not cancel the
						// command's workers.
						CommandRegistry.GetCommand(command).Invoke(new ConsoleTaskHost(false), new CommandArgs(leftoverArgs));
						commandLineComplete = true;
						break;
					}
				}

				if (!commandLineComplete)
				{
					throw new Exception("No command has been specified.");
				}
			}
			catch (Exception ex)
			{
				// Every failure from the connection step onward ends here, so the method still
				// goes on to logout and returns 1.
				ExitCode = 1;
				ErrorLog.Exception(ex);
				Console.ForegroundColor = ConsoleColor.Red;
				Console.WriteLine("ERROR: " + ExceptionHelper.Format(ex));
				Console.ResetColor();
				Console.WriteLine();
			}

			if (Debugger.IsAttached)
			{
				// When a debugger is attached, waits for Enter so the output stays visible.
				Console.ReadLine();
			}

			if (ServerContext.Current != null)
			{
				// Always invoke the logout method to make sure the connection isn't kept open until garbage collection triggers
				try
				{
					// A logout failure is ignored, so it cannot change the exit code or skip
					// disposing the redirect file.
					ServerContext.Current.Intf.SessionLogout();
				}
				catch
				{
				}
			}

			return CommandLineProgram.ExitCode;
		}
		finally
		{
			if (sw != null)
			{
				sw.Dispose();
			}
		}
	}

	/// <summary>
	/// Written here and by ConsoleTaskHost when a worker fails; volatile makes each write visible
	/// across threads.
	/// </summary>
	public static volatile int ExitCode = 0;
	#endregion

	private static void ReadCredentialsFromArgs(CommandArgs args, out string username, out string password)
	{
		// The reference has the form "name@domain", split at the last '@': "svc@corp" gives
		// username "svc", and the password key is CmdLineKey + "_svc@corp".
		string credentialRef = args[CommandArgs.WindowsCredentialStoreIdentifier];
		if (credentialRef != null)
		{
			CredentialStore store = new CredentialStore(CredentialStore.PersistenceType.Enterprise);

			int domainIndex = credentialRef.LastIndexOf('@');
			// A value with no '@', or with '@' as its first character, is rejected.
			if (domainIndex <= 0)
			{
				throw new ArgumentException("Invalid format of parameter '" + CommandArgs.WindowsCredentialStoreIdentifier + "'", nameof(args));
			}

			username = credentialRef.Substring(0, domainIndex);
			password = store[CredentialStore.CmdLineKey + "_" + credentialRef, true];
		}
		else
		{
			username = args["u"];
			password = args["p"];
		}
	}
}
