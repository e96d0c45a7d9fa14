using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Home
{
	public partial class HomeDataDirectoryPortableUserControl
	{
		private IContainer components;

		private ResourceLocalizer localizer;
		private MSLabel lblDirectory;
		private MSLabel lblArchiveLocation;
		private MSLabel label1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			localizer = new ResourceLocalizer(components);
			lblDirectory = new MSLabel();
			lblArchiveLocation = new MSLabel();
			label1 = new MSLabel();
			((ISupportInitialize)localizer).BeginInit();
			SuspendLayout();

			localizer.ResourcePrefix = @"HomeDataDirectoryDialogPortable_";
			localizer.ResourceSource = @"RalviRio.Home.UI";

			lblDirectory.AutoSize = true;
			lblDirectory.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblDirectory.Location = new Point(156, 0);
			lblDirectory.Name = "lblDirectory";
			localizer.SetPropertyName(lblDirectory, "");
			localizer.SetResourceName(lblDirectory, "");
			lblDirectory.Size = new Size(35, 13);
			lblDirectory.TabIndex = 51;
			lblDirectory.Text = "None";

			lblArchiveLocation.AutoSize = true;
			lblArchiveLocation.Location = new Point(55, 0);
			lblArchiveLocation.Name = "lblArchiveLocation";
			localizer.SetPropertyName(lblArchiveLocation, "");
			localizer.SetResourceName(lblArchiveLocation, "Directory");
			lblArchiveLocation.Size = new Size(67, 13);
			lblArchiveLocation.TabIndex = 50;

			label1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			label1.Location = new Point(55, 24);
			label1.Name = "label1";
			localizer.SetPropertyName(label1, "");
			localizer.SetResourceName(label1, "Prompt");
			label1.Size = new Size(432, 29);
			label1.TabIndex = 49;

			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;

			Controls.Add(lblDirectory);
			Controls.Add(lblArchiveLocation);
			Controls.Add(label1);
			Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			Name = "HomeDataDirectoryPortableUserControl";
			localizer.SetPropertyName(this, "");
			localizer.SetResourceName(this, "");
			Size = new Size(500, 55);

			((ISupportInitialize)localizer).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
