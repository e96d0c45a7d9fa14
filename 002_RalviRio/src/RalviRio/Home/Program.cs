/*
 * Starts the home program: it sets up the process and environment, then either runs the recovery
 * tool or the main application, and returns 0 or 1 as the exit code. In recovery mode a console
 * dialog stays open while a background thread runs the recovery, and the dialog's thread learns of
 * the result through the Finished event.
 */
using System;
using System.Threading;

using System.Windows.Forms;

using RalviRio.Core;

namespace RalviRio.Home {
	public static class Program {
		[STAThread]
		public static int Main(string[] args_) {
			// Stops Windows from showing its own critical-error message boxes for this process.
			NativeMethods.SetErrorMode(NativeMethods.ErrorMode.SEM_FAILCRITICALERRORS);
			try {
				MSEnv.Initialize();
				ProductInfo.ProductType = global::RalviRio.Common.Types.ProductType.Home;
				NativeMethods.SetDllDirectory(MSEnv.AppDir);

				ArgumentParser2 args = new ArgumentParser2(args_);
				// The "env" argument is normalized before the website environment is set up.
				RalviRio.Core.MSEnv.InitializeWebsiteEnvironment(PathNormalizer.Normalize(args["env"]), RalviRio.Core.MSConstants.EnvVarWebsiteDeploymentClient);

				// With "recover" given, the normal application never starts and no restart is
				// tried.
				if (args.ArgumentSpecified("recover")) {
					return RecoveryMain(args);
				}
				HomeApplication.Run(args_);
				if (GuiApp.Restart) {
					System.Diagnostics.Process.Start(
						new System.Diagnostics.ProcessStartInfo(GuiApp.RestartFileName ?? RalviRio.Core.MSEnv.AppFileName, GuiApp.RestartArguments)
						{ UseShellExecute = true }
						);
				}
				return 0;
			} catch (Exception ex) {
				ConfirmationBox.Exception(null, ex);
				return 1;
			}
		}

		internal static int RecoveryMain(ArgumentParser2 cargs) {
			bool recoveryDone = false;
			AppInitializer.Initialize();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.EnableVisualStyles();
			using (ConsoleOutputDialog output = new ConsoleOutputDialog()) {
				output.Message = "Running recovery ...";
				output.Text = "RalviRio Recovery Utility";
				RecoveryRunner recovery = null;
				try {
					recovery = new RecoveryRunner(cargs, output, true);
				} catch (Exception e) {
					ConfirmationBox.Exception(null, e);
					return 1;
				}
				// Recovery starts only after the dialog is shown, so the later Invoke calls on the
				// dialog have a window handle to use.
				output.Shown += delegate(object sender, EventArgs e) {
					recovery.Finished += delegate(object s2, ResultEventArgs<ErrorLevel> e2) {
						recoveryDone = true;
						output.Invoke((MethodInvoker)delegate() {
							string message = "";
							switch (e2.Value) {
								case ErrorLevel.Succeeded:
									message = SR.RecoveryFinished;
									break;
								case ErrorLevel.FailedRecoverable:
								case ErrorLevel.Failed:
									message = SR.RecoveryFailed;
									break;
							}
							output.ShowResult(e2.Value, message);
							output.MayBeClosed();
						});
					};
					Thread recoveryThread = new Thread(delegate() {
						try {
							recovery.Run();
						} catch (Exception e1) {
							output.Invoke((MethodInvoker)delegate { output.Close(); });
							ConfirmationBox.Exception(null, e1);
							return;
						}
					});
					recoveryThread.Start();
				};
				output.ShowDialog();
			}
			// Returns 0 whenever Finished was raised, even for a Failed result; it returns 1 if
			// the dialog closed without it.
			return recoveryDone ? 0 : 1;
		}
	}
}
