/*
 * Profile wizard contract: Run returns a new profile, or null, and whether to open the editor.
 */
using System;
using System.Windows.Forms;

public abstract class ExportWizard
{
	public abstract ArchiveProfile Run(IWin32Window owner, out Boolean showEditor);
	public abstract String GetImageKey();
	public abstract String GetDisplayName();
}
