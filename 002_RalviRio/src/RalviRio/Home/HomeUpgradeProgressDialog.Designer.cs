using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using RalviRio.Core;
using RalviRio.Controls;

namespace RalviRio.Home {
	public class HomeUpgradeProgressDialog : MSForm {
		private volatile bool finished = false;
		private volatile bool closeAfterShown = false;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private RalviRio.Controls.MSProgressBarNative msProgressBarNative1;
		private ResourceLocalizer localizer;
		private RalviRio.Controls.MSLabel lblArchiveInitializing;

		public HomeUpgradeProgressDialog() {
			InitializeComponent();
			localizer.Execute(this.GetType().Assembly);
			Shown += delegate(object s, EventArgs e) {
				lock (this) {
					if (closeAfterShown) this.Close();
				}
			};
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			if (!finished) {
				e.Cancel = true;
			} else {
				base.OnFormClosing(e);
			}
		}

		public static void ShowProgressDialog(int minDuration, Action runMethod) {
			using (HomeUpgradeProgressDialog dialog = new HomeUpgradeProgressDialog()) {
				Exception threadException = null;
				Thread thread = FormInvokeHelper.CreateSafeThread(delegate {
					try {
						runMethod();
					} catch (Exception e) {
						threadException = e;
					}
					dialog.finished = true;

					lock (dialog) {
						dialog.closeAfterShown = !dialog.IsHandleCreated;
					}
					if (!dialog.closeAfterShown) {
						dialog.Invoke((MethodInvoker)delegate { dialog.Close(); });
					}
				});
				thread.Start();
				if(!thread.Join(minDuration)) {
					dialog.ShowDialog();
				}
				if (threadException != null) {
					ExceptionHelper.PreserveStackTraceBeforeRethrow(threadException);
					throw threadException;
				}
			}
		}

		/// <summary>
		/// Verüberlagerung von Dispose wird verwendet, um die Komponentenlistes zu bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.msProgressBarNative1 = new RalviRio.Controls.MSProgressBarNative();
			this.localizer = new ResourceLocalizer(this.components);
			this.lblArchiveInitializing = new RalviRio.Controls.MSLabel();
			((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
			this.SuspendLayout();
			// 
			// msProgressBarNative1
			// 
			this.msProgressBarNative1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.msProgressBarNative1.Location = new System.Drawing.Point(12, 55);
			this.msProgressBarNative1.Name = "msProgressBarNative1";
			localizer.SetPropertyName(this.msProgressBarNative1, "");
			localizer.SetResourceName(this.msProgressBarNative1, "");
			this.msProgressBarNative1.Size = new System.Drawing.Size(374, 23);
			this.msProgressBarNative1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.msProgressBarNative1.TabIndex = 0;
			// 
			// localizer
			// 
			this.localizer.ResourcePrefix = "HomeUpgradeProgressDialog_";
			this.localizer.ResourceSource = "RalviRio.Home.UI";
			// 
			// lblArchiveInitializing
			// 
			this.lblArchiveInitializing.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblArchiveInitializing.Location = new System.Drawing.Point(12, 9);
			this.lblArchiveInitializing.Name = "lblArchiveInitializing";
			localizer.SetPropertyName(this.lblArchiveInitializing, "");
			localizer.SetResourceName(this.lblArchiveInitializing, "ArchiveInitializing");
			this.lblArchiveInitializing.Size = new System.Drawing.Size(374, 43);
			this.lblArchiveInitializing.TabIndex = 1;
			// 
			// HomeUpgradeProgressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(398, 91);
			this.ControlBox = false;
			this.Controls.Add(this.lblArchiveInitializing);
			this.Controls.Add(this.msProgressBarNative1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HomeUpgradeProgressDialog";
			localizer.SetPropertyName(this, "");
			localizer.SetResourceName(this, "");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RalviRio Home";
			((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
