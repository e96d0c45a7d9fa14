/*
 * Runs one command of the command-line client against a server. It sets the product environment
 * and, if asked, sends console output to a file with date and time filled into its name. It then
 * initializes the application, reads credentials and registry settings (server, language,
 * authentication type), and authenticates a ServerConnection, which becomes ClientSession.Current.
 * Next it finds the first "/c" argument and calls the named command with the arguments after it.
 * Any failure sets ExitCode to 1 and prints the error. The session is logged out at the end, and
 * the output file is disposed in the finally block.
 */
using System;
using System.Globalization;
using System.Threading;
using RalviRio.Common;
using RalviRio.Common.Types;
using RalviRio.Core;

static class Program3
{
    /// <summary>
    /// Stays 0 unless the catch around connection and command sets it to 1; Main_ returns it as the
    /// process result.
    /// </summary>
    public static volatile int ExitCode = 0;

    public static int Main_(string[] args)
    {
        ProductInfo.Environment = RuntimeEnvironment.RalviRioService;
        ProductInfo.ProductType = ProductType.Unknown;

        ProductInfo.MaybeLoadClientBranding();

        ServerInitializer.Initialize_NoCloudServer();
        // Assigned again after Initialize_NoCloudServer, so the environment is RalviRioService
        // from here on, whatever that call leaves.
        ProductInfo.Environment = RuntimeEnvironment.RalviRioService;

        ArgumentParser2 arguments = new ArgumentParser2(args);

        System.IO.StreamWriter outWriter = null;

        try
        {
            // The "o" option names an output file; {DATE} becomes the local date as yyyyMMdd and
            // {TIME} the local time as HHmmss, so "run_{TIME}.txt" started at 09:05:07 becomes
            // "run_090507.txt".
            string outputFile = arguments["o"];
            if (outputFile != null)
            {
                DateTime now = DateTime.Now;
                outputFile = outputFile.Replace("{DATE}", now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                outputFile = outputFile.Replace("{TIME}", now.ToString("HHmmss", CultureInfo.InvariantCulture));

                try
                {
                    // An existing file is overwritten (append is false), written as UTF-8 and
                    // flushed on every write. If opening fails, the warning goes to the original
                    // console and the run goes on.
                    outWriter = new System.IO.StreamWriter(outputFile, false, System.Text.Encoding.UTF8);
                    outWriter.AutoFlush = true;
                    // From here on the banner, command output and error messages all go to the
                    // file.
                    Console.SetOut(outWriter);
                }
                catch
                {
                    Console.WriteLine("WARNING: Unable to set console output.");
                }
            }

            if (!arguments.ArgumentSpecified("nologo"))
            {
                Console.WriteLine(String.Format(
                    "\r\n" +
                    "*******************************************************************\r\n" +
                    "\r\n" +
                    "      RalviRio Command Line Client\r\n" +
                    "\r\n" +
                    "      Version {0}\r\n" +
                    "\r\n" +
                    "*******************************************************************\r\n",
                    RalviRio.Core.MSEnv.AppVersion));
            }

            AppInitializer.Initialize();
            ClientServices.Initialize(null);
            CommandRegistry.Initialize();

            try
            {
                string server = arguments["h"];
                string cryptoVaultSecret = arguments["pkv3"];

                String username = null;
                String password = null;
                ReadCredentialsFromArgs(arguments, out username, out password);

                var settings = RegistrySettings.CreateFromRegistry();
                // A server name in the registry settings wins over the "h" argument.
                server = settings.ServerName ?? server;

                // The setting "(System)" means the current thread's UI culture; any other value is
                // passed on as a culture name.
                if (settings.Language == "(System)")
                {
                    CultureSetup.InitializeCulture(Thread.CurrentThread.CurrentUICulture.Name);
                }
                else
                {
                    CultureSetup.InitializeCulture(settings.Language);
                }

                ServerAuthentication.AuthenticationMode authMode = ServerAuthentication.AuthenticationMode.Standard;
                // Windows authentication drops the credentials read from the arguments, so
                // username and password are null from here.
                if (settings.Auth == AuthType.Windows)
                {
                    password = null;
                    username = null;
                    authMode = ServerAuthentication.AuthenticationMode.Windows;
                }

                ConnectionSetup.InitializeNonInteractive(settings, cryptoVaultSecret);

                MSBinaryString pwHash;
                if (authMode == ServerAuthentication.AuthenticationMode.Windows)
                {
                    // username is passed by ref, so the authentication call may change the name
                    // used for the connection below.
                    pwHash = ServerConnection.WindowsAuthentication(server, ref username);
                }
                else
                {
                    Boolean pwblank = false;
                    String pwreason = null;
                    pwHash = ServerConnection.PasswordAuthentication(server, ref username, password, true, null, out pwblank, out pwreason);
                }

                ServerConnection ses = new ServerConnection(server, pwHash, username, false, authMode, null);
                // If authentication or initialization throws, the connection is disposed and the
                // exception goes on to the outer catch, which sets ExitCode to 1.
                try
                {
                    ses.RemoteCertificateValidationCallback = ConnectionSetup.GetRemoteCertificateValidationCallback();

                    ses.AuthenticateAndInitialize();
                    ProductInfo.ProductType = ses.ServerEnvironmentInfo.ProductType;
                }
                catch
                {
                    DisposeHelper.DisposeAndNull(ref ses);
                    throw;
                }

                // Refuses to go on when an admin session was opened with the argument password
                // "admin" for user "admin". Under Windows authentication password is null, so this
                // check does not apply there.
                if ((username == "admin") && (password == "admin") && ses.Intf.SessionGetUserIsAdmin())
                {
                    throw new NotSupportedException("The default admin password is not allowed. Please change the password through the GUI first.");
                }

                ses.RetryTimeout = 60;
                ClientSession.Current = ses;

                // The delegate reads "msuid" from the current session's global properties each
                // time it is called, not once here.
                ProductInfo.UniqueID = delegate()
                {
                    return ClientSession.Current.GlobalProperties.ReadString("msuid");
                };

                Boolean hasFoundCommand = false;

                // The bound is Length - 1 so that args[i + 1] exists; a "/c" as the last argument
                // is not matched and ends in "No command has been specified.". For
                // {"-u","x","/c","backup","-a","1"}, i is 2, the command is "backup", and
                // remainingArgs gets 6-2-2 = 2 items, {"-a","1"}. Only the first "/c" is used.
                for (int i = 0; i < args.Length - 1; i++)
                {
                    String arg = args[i];
                    if ((arg == "/c") || (arg == "-c") || (arg == "--c"))
                    {
                        var commandName = args[i + 1];
                        var remainingArgs = new String[args.Length - i - 2];
                        if (remainingArgs.Length > 0)
                        {
                            Array.Copy(args, i + 2, remainingArgs, 0, remainingArgs.Length);
                        }
                        var commandHandler = CommandLookup.GetCommand(commandName);
                        commandHandler(new ConsoleWorkerHost(false), new ArgumentParser2(remainingArgs));
                        hasFoundCommand = true;
                        break;
                    }
                }

                if (!hasFoundCommand)
                {
                    throw new Exception("No command has been specified.");
                }

            }
            catch (Exception ex)
            {
                // Reached by every failure after the banner: credentials, connection, the admin
                // check, a missing command or the command itself.
                ExitCode = 1;
                ErrorLogger.Exception(ex);
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("ERROR: " + ExceptionHelper.Format(ex));
                Console.ResetColor();
                Console.WriteLine();
            }

            // With a debugger attached, the run waits for Enter before logging out.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.ReadLine();
            }

            // Logout runs only when a session was stored, and errors from it are swallowed so they
            // leave ExitCode as it is.
            if (ClientSession.Current != null)
            {
                try
                {
                    ClientSession.Current.Intf.SessionLogout();
                }
                catch { }
            }

            return ExitCode;
        }
        finally
        {
            // Runs after the return value is taken, so the redirected output is complete before
            // the file is closed.
            if (outWriter != null)
            {
                outWriter.Dispose();
            }
        }
    }

    /// <summary>
    /// A credential-store identifier takes the form name@rest. The part before the last '@' is the
    /// username, and the password is read from the enterprise credential store under CmdLineKey +
    /// "_" + the whole identifier. "a@b@c" gives the username "a@b". No '@', or an '@' at the start
    /// (pos &lt;= 0), throws ArgumentException.
    /// </summary>
    private static void ReadCredentialsFromArgs(ArgumentParser2 args, out string username, out string password)
    {
        String winCredStoreIdentifier = args[ArgumentParser2.WindowsCredentialStoreIdentifier];
        if (winCredStoreIdentifier != null)
        {
            var cvault = new CredentialStore(CredentialStore.CredentialStoreKind.Enterprise);

            int pos = winCredStoreIdentifier.LastIndexOf('@');
            if (pos <= 0)
            {
                throw new ArgumentException("Invalid format of parameter '" + ArgumentParser2.WindowsCredentialStoreIdentifier + "'", "args");
            }
            username = winCredStoreIdentifier.Substring(0, pos);
            password = cvault[CredentialStore.CmdLineKey + "_" + winCredStoreIdentifier, true];
        }
        else
        {
            // Without an identifier, "u" and "p" are used as given; either may be null.
            username = args["u"];
            password = args["p"];

        }
    }
}
