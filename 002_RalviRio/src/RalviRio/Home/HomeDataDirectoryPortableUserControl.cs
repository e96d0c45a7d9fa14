/*
 * Shows a fixed archive directory in a label instead of an editable field. Path reads the label
 * text back, and the path constructor sets that text only after localizing.
 */
using System.ComponentModel.Design;
using RalviRio.Controls;

namespace RalviRio.Home
{
	public partial class HomeDataDirectoryPortableUserControl : MSUserControl, IHomeDataDirectoryUC
	{
		public HomeDataDirectoryPortableUserControl()
		{
			InitializeComponent();
			Localize();
		}

		public HomeDataDirectoryPortableUserControl(string path)
		{
			InitializeComponent();

			Localize();

			lblDirectory.Text = path;
		}

		#region IHomeDataDirectoryUC Members

		public string Path => lblDirectory.Text;

		public void Localize()
		{
			localizer.Execute(GetType().Assembly);
		}

		#endregion
	}
}
