/*
 * Starts the desktop client: it reads command-line switches, merges them with registry settings,
 * logs on to the server and runs the main form until it closes. Registry values win over switches
 * for server name, language and the remember-password choice. Logon runs in a loop that shows the
 * login dialog when credentials are not fully given, returns to it after failures, and forces
 * another pass when the default admin password is in use. After the main form closes, a requested
 * restart starts either a given program or the launcher again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using RalviRio.Common;
using RalviRio.Common.Dialogs;
using RalviRio.Common.Interfaces;
using RalviRio.Core;
using AuthenticationMode = RalviRio.Common.Types.ServerAuthentication.AuthenticationMode;

internal static class ClientStartup
{
	/// <summary>
	/// Taken from the x switch and null when absent; it drives taskbar pinning, the lookup of the
	/// server configuration program and the default restart target.
	/// </summary>
	public static string LauncherExecutablePath;
	public static string ServerConfigExecutablePath;

	//------------------------------------------------------------------------------------------
	public static void Run(string[] args_)
	{
		// --------------------------------------------------------------------------------------
		ArgumentParser2 arg_parser_ = new ArgumentParser2(args_);

		// The s switch is required; a server name from the registry still overrides it below, but
		// the restart at the end reuses this argument.
		string serverName_argument_ = PathNormalizer.Normalize(arg_parser_.RequireArgument("s"));

		AuthenticationMode authType_argument_;
		// A missing a switch yields 0, and any value other than the Windows mode's number selects
		// Standard.
		switch (PathNormalizer.ToInt32(arg_parser_["a"]).GetValueOrDefault())
		{
			case (int)AuthenticationMode.Windows: authType_argument_ = AuthenticationMode.Windows; break;
			default: authType_argument_ = AuthenticationMode.Standard; break;
		}

		string userName_argument_ = null;
		string password_argument_ = null;
		// User name and password switches are read only in Standard mode; a user name without a
		// password is rejected, while a password without a user name is ignored.
		if (authType_argument_ == AuthenticationMode.Standard)
		{
			userName_argument_ = PathNormalizer.Normalize(arg_parser_["u"]);
			if (userName_argument_ != null)
			{
				password_argument_ = PathNormalizer.Normalize(arg_parser_["p"]);
				if (password_argument_ == null)
				{
					throw new Exception("Either both user name and password or none have to be specified.");
				}
			}
		}

		string certificate_argument_ = PathNormalizer.Normalize(arg_parser_["t"]);

		bool? rememberPassword_argument_;
		// Only "0" and "1" fix the choice; anything else leaves it null so the dialog may offer
		// it.
		switch (PathNormalizer.Normalize(arg_parser_["r"]))
		{
			case "0": rememberPassword_argument_ = false; break;
			case "1": rememberPassword_argument_ = true; break;
			default: rememberPassword_argument_ = null; break;
		}
		string language_argument_ = PathNormalizer.Normalize(arg_parser_["l"]);

		LauncherExecutablePath = PathNormalizer.Normalize(arg_parser_["x"]);

		// --------------------------------------------------------------------------------------
		RegistrySettings clientSettings_ = RegistrySettings.CreateFromRegistry();
		if (LauncherExecutablePath != null)
		{
			if (TaskBarPinning.IsAvailable) { TaskBarPinning.ConfigureApplicationTaskBarPinning(TaskBarPinning.Client, ProductInfo.GetFullClientName(), LauncherExecutablePath, LauncherExecutablePath); }
		}

		// --------------------------------------------------------------------------------------
		string serverName = clientSettings_.ServerName ?? serverName_argument_;
		string language = clientSettings_.Language ?? language_argument_;
		string certificate = certificate_argument_;
		bool? rememberPassword = clientSettings_.RememberPassword ?? rememberPassword_argument_;
		// The mode used from here on comes from the registry settings alone; the a switch only
		// decided above whether u and p were read.
		AuthenticationMode authType = (AuthenticationMode)clientSettings_.Auth;
		string userName = userName_argument_;
		string password = password_argument_;

		if (serverName == null)
		{
			throw new InvalidOperationException("serverName cannot be null.");
		}

		ConnectionSetup.InitializeNonInteractive(clientSettings_, certificate);
		ServerConfigExecutablePath = GetServerConfigExecutablePath();

		// --------------------------------------------------------------------------------------
		bool needsInteractiveLogin = authType != AuthenticationMode.Windows && (authType != AuthenticationMode.Standard || userName == null || password == null);

		bool notHttps = !serverName.StartsWith("https://", StringComparison.OrdinalIgnoreCase);

		// --------------------------------------------------------------------------------------
		if (authType == AuthenticationMode.Standard && userName == null && password == null)
		{
			// Saved credentials only prefill the dialog, because needsInteractiveLogin was
			// computed before from switches alone; the saved password is used unless
			// rememberPassword is explicitly false.
			string userNameSaved_, passwordSaved_;
			LoginCredentials.Read(out userNameSaved_, out passwordSaved_);
			if (userNameSaved_ != null)
			{
				userName = userNameSaved_;
				if (passwordSaved_ != null && (rememberPassword ?? true))
				{
					password = passwordSaved_;
				}
			}
		}

		// With the server configuration program next to the launcher and nothing else known, logon
		// to localhost starts with admin/admin, which the check after logon then forces to be
		// changed.
		if (serverName == "localhost" && authType == AuthenticationMode.Standard && userName == null && password == null && ServerConfigExecutablePath != null)
		{
			userName = "admin";
			password = "admin";
		}

		// --------------------------------------------------------------------------------------
		if (!notHttps && authType == AuthenticationMode.Windows) { throw new ServerException(RalviRio.Common.SR.ServerDoesNotSupportWindowsAuthentication); }

		// --------------------------------------------------------------------------------------
		CultureSetup.InitializeCulture(language);

		// --------------------------------------------------------------------------------------
		LoginDialog.Options loginDlgOptions = LoginDialog.Options.None;
		if (rememberPassword == null)
		{
			loginDlgOptions |= LoginDialog.Options.CanChangeRememberPassword;
		}
		if (language == null)
		{
			loginDlgOptions |= LoginDialog.Options.CanChangeLanguage;
		}

		ServerConnection logonToken = null;
		DateTime lowThrottleUntil = DateTime.UtcNow;
		while (true)
		{
			if (needsInteractiveLogin)
			{
				// A cancelled dialog ends startup without connecting; a connection the dialog
				// returns in logonToken is reused below.
				try
				{
					/* login dialog */
					if (!LoginDialog.ShowDialog(null, serverName, ref userName, ref password, ref rememberPassword, loginDlgOptions, ref logonToken, lowThrottleUntil)) { return; }
					// LogoutOnProfileChange follows whether the current connection was made with
					// user name and password.
					loginDlgOptions = logonToken != null && logonToken.LoggedInWithUserNameAndPassword ? (loginDlgOptions | LoginDialog.Options.LogoutOnProfileChange) : (loginDlgOptions & ~LoginDialog.Options.LogoutOnProfileChange);
				}
				finally
				{
					loginDlgOptions &= ~LoginDialog.Options.MustChangeDefaultPassword; // will only be set by the login dialog so we can remove it to reset the state and allow for additional prompts
				}
			}

			/* perform logon */
			try
			{
				// A new connection is built only when none is left from the dialog.
				if (logonToken == null) { logonToken = authType == AuthenticationMode.Windows ? new ServerConnection(serverName, !needsInteractiveLogin, null, null) : new ServerConnection(serverName, userName, password, !needsInteractiveLogin, null, null); }

				try
				{
					logonToken.RemoteCertificateValidationCallback = ConnectionSetup.GetRemoteCertificateValidationCallback();

					try
					{
						logonToken.AuthenticateAndInitialize();
					}
					catch
					{
						// A failed certificate check is reported with its own exception instead of
						// the generic logon error it caused.
						if (ConnectionSetup.LastCaughtCertificateValidationException != null) { throw ConnectionSetup.LastCaughtCertificateValidationException; }
						throw;
					}

					ProductInfo.ProductType = logonToken.ServerEnvironmentInfo.ProductType;
				}
				catch
				{
					// Failure disposes and clears logonToken, so the next pass builds a fresh
					// connection.
					DisposeHelper.DisposeAndNull(ref logonToken);
					throw;
				}
			}
			catch (Exception ex)
			{
				/* handle failed logon */
				string errorMessage;
				if (ex is ServerLoginFailedException && ServerConfigExecutablePath != null)
				{
					errorMessage = ExceptionHelper.Format(ex) + Environment.NewLine + Environment.NewLine + RalviRio.Client.SR.LoginLocalhostAdminAdminHint;
				}
				else if (ex is LoginDelayedException delayed)
				{
					errorMessage = ExceptionHelper.Format(ex);
					if (ServerConfigExecutablePath != null)
					{
						errorMessage += Environment.NewLine + Environment.NewLine + RalviRio.Client.SR.LoginLocalhostAdminAdminHint;
					}
					// The delay reaches the next dialog through lowThrottleUntil; a 30-second
					// delay sets it to now plus 30 seconds.
					lowThrottleUntil = DateTime.UtcNow.AddSeconds(delayed.DelayedBySeconds);
				}
				else if (ex is LoginDisabledBySafeModeException)
				{
					errorMessage = RalviRio.Client.SR.LoginErrorSafeModeActive;
				}
				else
				{
					errorMessage = ExceptionHelper.Format(ex);
				}
				ConfirmationBox.Exception(null, ex, errorMessage);

				// Interactive logons return to the dialog; a switch-driven logon ends after
				// showing the error.
				if (needsInteractiveLogin) { continue; }
				return;
			}

			/* handle default password uses */
			if (authType == AuthenticationMode.Standard && userName.Equals("admin", StringComparison.InvariantCultureIgnoreCase) && password == "admin" && logonToken.Intf.SessionGetUserIsAdmin())
			{
				// Admin rights with password admin force the dialog again with
				// MustChangeDefaultPassword, keeping the open connection.
				needsInteractiveLogin = true;
				loginDlgOptions |= LoginDialog.Options.MustChangeDefaultPassword;
				continue;
			}
			break;
		}

		/* save credentials */
		if (needsInteractiveLogin && userName_argument_ == null && password_argument_ == null)
		{
			// Credentials are stored only when the dialog was used and none came from switches;
			// writing null without remember-password clears a saved password.
			if (authType == AuthenticationMode.Standard && rememberPassword.GetValueOrDefault())
			{
				LoginCredentials.Write(userName, password);
			}
			else
			{
				LoginCredentials.Write(userName, null);
			}
		}

		/* initialize the store connection */
		logonToken.RetryTimeout = 60;
		logonToken.Disconnected += RpcClientDisconnected;
		logonToken.Reconnected += RpcClientReconnected;
		ClientSession.Current = logonToken;

		// The unique ID is read from the current session each time it is requested, not once here.
		ProductInfo.UniqueID = () => ClientSession.Current.GlobalProperties.ReadString("msuid");

		// Blocks until the main form closes; the restart handling below runs only after that.
		Application.Run(new RalviRio.Client.MainForm());

		/* "restart" */
		if (GuiApp.Restart)
		{
			if (GuiApp.RestartFileName != null)
			{
				Process.Start(new ProcessStartInfo(GuiApp.RestartFileName, GuiApp.RestartArguments) { UseShellExecute = true });
			}
			else
			{
				// Restarts the launcher with /connect and the s switch value, so
				// LauncherExecutablePath must be set for this path.
				Process.Start(new ProcessStartInfo(LauncherExecutablePath, ArgumentQuoter.EscapeAndQuoteArgumentsIfRequired(new[] { "/connect", serverName_argument_ })) { UseShellExecute = true });
			}
		}
	}

	//-------------------------------------------------------------------------------------
	private static string GetServerConfigExecutablePath()
	{
		// Null when the launcher path is unknown or the configuration program is not in its
		// folder.
		if (LauncherExecutablePath != null)
		{
			string serverConfigExecutablePath = Path.Combine(Path.GetDirectoryName(LauncherExecutablePath), "RalviRioServerConfig.exe");
			if (File.Exists(serverConfigExecutablePath))
			{
				return serverConfigExecutablePath;
			}
		}
		return null;
	}

	//-------------------------------------------------------------------------------------
	private static void RpcClientDisconnected(object sender, EventArgs e)
	{
		RalviRio.Client.ConnectionLostForm.DoShow();
	}

	//-------------------------------------------------------------------------------------
	private static void RpcClientReconnected(object sender, EventArgs e)
	{
		RalviRio.Client.ConnectionLostForm.DoHide();
	}

}
