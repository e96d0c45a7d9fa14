/*
 * Creates a desktop shortcut that runs the application with a quoted archive command for the given
 * profile IDs.
 */
using System;
using System.Globalization;
using System.Text;
using RalviRio.Core;

static class ArchiveShortcut
{
    public static String CreateOnDesktop(String name, long[] profileIDs)
    {
        var arguments = new StringBuilder();
        if (PortableMode.IsPortable)
        {
            arguments.Append("/portable ");
        }

        arguments.Append("/c archive --id=\"");
        // Comma joining in invariant culture turns IDs {3, 17} into --id="3,17".
        for (int i = 0; i < profileIDs.Length; ++i)
        {
            if (i > 0) arguments.Append(',');
            arguments.Append(profileIDs[i].ToString(CultureInfo.InvariantCulture));
        }
        arguments.Append("\"");
        return ShellHelper.CreateShortcutOnDesktop(name, MSEnv.AppFileName, arguments.ToString());
    }
}
