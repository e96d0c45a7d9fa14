using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using RalviRio;
using RalviRio.Client;
using RalviRio.Client.AdminTools;
using RalviRio.Common;
using RalviRio.Common.Types;
using RalviRio.Core;

static class AppStartup
{
	[DllImport("urlmon.dll")]
	[return: MarshalAs(UnmanagedType.Error)]
	static extern int CoInternetSetFeatureEnabled(int FeatureEntry, [MarshalAs(UnmanagedType.U4)] int dwFlags, bool fEnable);

	public static string RestartFileName;
	public static string RestartArguments;
	public static bool Restart;

	[STAThread]
	public static int GuiMain(string[] args_)
	{
		// The edition is fixed before branding and startup so everything after sees the right
		// product type.
		if (AppEnvironment.IsWhitelabel) {
			AppEnvironment.ProductType = ProductType.ServiceProviderEdition;
		}
		else {
			AppEnvironment.ProductType = ProductType.Server;
		}

		AppEnvironment.MaybeLoadClientBranding();

		StartUpProc.Initialize_NoCloudServer();

		CommandArgs	args;
		{
			args = new CommandArgs(args_);
		}

		// A missing "env" argument is passed through as whatever StringHelper.Normalize returns
		// for null.
		MSEnv.InitializeWebsiteEnvironment(StringHelper.Normalize(args["env"]), MSConstants.EnvVarWebsiteDeploymentClient);

		try {
			DebugUIRegistration.Initialize();
			ApplicationLicenseModel.Initialize();
			Captcha.Initialize(AdministratorCaptcha.Instance);
			Extension.Initialize();
			Initialize();

			// Runs the GUI; any exception escaping startup or the run is logged, shown, and turned
			// into exit code 1.
			NanUpTool.Run(args_);

			return 0;
		}
		catch (Exception ex) {
			ErrorLog.Exception("RalviRio:Main", ex);
			MessageDialogs.Exception(null, ex);
			return 1;
		}
	}

	public static void Initialize()
	{
		// Must run before any window is created, as Windows Forms requires for this setting.
		Application.SetCompatibleTextRenderingDefault(false);
		CultureManager.InitializeCulture(null);
		Application.EnableVisualStyles();
		DisableIENavigationSounds();

		// Exceptions on UI and factory threads are shown in a dialog instead of ending the
		// process.
		Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
		ThreadFactory.SafeThreadException += new EventHandler<ThreadFactory.SafeThreadExceptionEventArgs>(ThreadUtils_SafeThreadException);

		HelpKeyListener.StartListeningToF1();
	}

	/// <summary>
	/// Kept out of line so a failure to bind urlmon.dll is raised inside the try below, not in the
	/// caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void DisableIENavigationSounds()
	{
		try {
			CoInternetSetFeatureEnabled(21, 2, true); // FEATURE_DISABLE_NAVIGATION_SOUNDS, SET_FEATURE_ON_PROCESS
		}
		catch (Exception ex) {
			ErrorLog.Exception("DisableIENavigationSounds", ex);
		}
	}

	static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
	{
		MessageDialogs.Exception(null, e.Exception);
	}

	static void ThreadUtils_SafeThreadException(object sender, ThreadFactory.SafeThreadExceptionEventArgs e)
	{
		MessageDialogs.Exception(null, e.Exception);
	}
}
