/*
 * Creates a desktop shortcut that starts the application executable with the "archive" command for
 * the given profile IDs, prefixed with "/portable" in portable mode.
 */
using System.Text;
using System.Globalization;
using RalviRio.Core;

/// <summary>
/// Creates desktop shortcuts that archive a set of profiles
/// </summary>
internal static class DesktopShortcutCreator
{
	public static string CreateOnDesktop(string name, long[] profileIDs)
	{
		StringBuilder arguments = new StringBuilder();

		if (PortableMode.IsPortable)
		{
			arguments.Append("/portable ");
		}

		// IDs {3, 17} give /c archive --id="3,17"; invariant culture keeps digits without group
		// separators, and an empty array gives --id="".
		arguments.Append("/c archive --id=\"");

		for (int i = 0; i < profileIDs.Length; i++)
		{
			if (i != 0)
			{
				arguments.Append(',');
			}

			arguments.Append(profileIDs[i].ToString(CultureInfo.InvariantCulture));
		}

		arguments.Append('"');

		return ShellHelper.CreateShortcutOnDesktop(name, MSEnv.AppFileName, arguments.ToString());
	}
}
