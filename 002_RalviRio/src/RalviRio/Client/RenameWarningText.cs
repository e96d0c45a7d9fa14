/*
 * Builds the question that confirms renaming an archive. For each warning flag that is set, a
 * paragraph follows after a blank line: a merge when the target name exists, and a lost own
 * archive when the source belongs to a user of that name.
 */
using System.Text;
using RalviRio.Common.Types;

namespace RalviRio.Client
{
    /// <summary>
    /// What renaming an archive will do, in words, for the user to confirm.
    /// </summary>
    internal static class RenameWarningText
    {
        public static string GenerateText(RenameWarning warnings, string fromFolder, string toFolder)
        {
            StringBuilder text = new StringBuilder("Rename the archive '" + fromFolder + "' to '" + toFolder + "'?");
            if ((warnings & RenameWarning.TargetExists) != 0)
                text.AppendLine().AppendLine().Append("An archive named '" + toFolder + "' exists: the two archives will be merged.");
            if ((warnings & RenameWarning.ArchiveOfUser) != 0)
                text.AppendLine().AppendLine().Append("'" + fromFolder + "' is the archive of the user of that name: the user will no longer find it as the own archive.");
            return text.ToString();
        }
    }
}
