/*
 * Starts the desktop client. It sets the edition from the branding, initializes the server side
 * without a cloud server, sets up the website environment from the "env" argument, and initializes
 * licensing, captcha, extensions and Windows Forms before handing over to ClientStartup.
 * Exceptions on the UI thread and on threads made by FormInvokeHelper.CreateSafeThread are shown
 * in a confirmation box.
 */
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

static class GuiApp
{
	/// <summary>
	/// A urlmon function that turns an Internet Explorer feature on or off and returns an HRESULT.
	/// </summary>
	[DllImport("urlmon.dll")]
	[return: MarshalAs(UnmanagedType.Error)]
	static extern int CoInternetSetFeatureEnabled(int FeatureEntry, [MarshalAs(UnmanagedType.U4)] int dwFlags, bool fEnable);

	public static string RestartFileName;
	public static string RestartArguments;
	public static bool Restart;

	[STAThread]
	public static int GuiMain(string[] args_)
	{
		if (ProductInfo.IsWhitelabel) {
			ProductInfo.ProductType = ProductType.ServiceProviderEdition;
		}
		else {
			ProductInfo.ProductType = ProductType.Server;
		}

		ProductInfo.MaybeLoadClientBranding();

		ServerInitializer.Initialize_NoCloudServer();

		ArgumentParser2 args = new ArgumentParser2(args_);

		// A missing "env" argument is passed through as whatever PathNormalizer.Normalize returns
		// for null.
		MSEnv.InitializeWebsiteEnvironment(PathNormalizer.Normalize(args["env"]), MSConstants.EnvVarWebsiteDeploymentClient);

		try {
			DebugUiCommands.Initialize();
			ApplicationLicenseModel.Initialize();
			Captcha.Initialize(AdministratorCaptcha.Instance);
			Extension.Initialize();
			Initialize();

			ClientStartup.Run(args_);

			return 0;
		}
		catch (Exception ex) {
			ErrorLogger.Exception("RalviRio:Main", ex);
			ConfirmationBox.Exception(null, ex);
			return 1;
		}
	}

	public static void Initialize()
	{
		// Windows Forms only accepts this before the first window is created, so it comes first.
		Application.SetCompatibleTextRenderingDefault(false);
		CultureSetup.InitializeCulture(null);
		Application.EnableVisualStyles();
		DisableIENavigationSounds();

		Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
		FormInvokeHelper.SafeThreadException += new EventHandler<FormInvokeHelper.SafeThreadExceptionEventArgs>(ThreadUtils_SafeThreadException);

		HelpKeyListener.StartListeningToF1();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void DisableIENavigationSounds()
	{
		// Systems other than Windows NT skip the feature call and only get a note on standard
		// error.
		if (Environment.OSVersion.Platform != PlatformID.Win32NT) {
			Console.Error.WriteLine("Note: the navigation sounds of Internet Explorer can't be turned off on this system.");
			return;
		}
		// A failure to load or call urlmon is only logged, and startup goes on.
		try {
			CoInternetSetFeatureEnabled(21, 2, true); // FEATURE_DISABLE_NAVIGATION_SOUNDS, SET_FEATURE_ON_PROCESS
		}
		catch (Exception ex) {
			ErrorLogger.Exception("DisableIENavigationSounds", ex);
		}
	}

	static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
	{
		ConfirmationBox.Exception(null, e.Exception);
	}

	static void ThreadUtils_SafeThreadException(object sender, FormInvokeHelper.SafeThreadExceptionEventArgs e)
	{
		ConfirmationBox.Exception(null, e.Exception);
	}
}
