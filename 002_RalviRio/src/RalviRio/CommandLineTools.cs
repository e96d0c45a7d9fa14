using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RalviRio
{
    /// <summary>
    /// The command line of a scheduled job: a command of the server's job tool and its
    /// parameters, e.g. create-backup --target="/srv/backup" or run-profile --id=4; anything
    /// else is a custom command.
    /// </summary>
    internal static class CommandLineTools
    {
        public enum JobCommand
        {
            Custom,
            CreateBackup,
            RunProfile,
            VerifyStores,
            MaintainFileSystemDatabases,
            RebuildSelectedStoreIndexes,
            DirectorySync,
            ProcessRetentionPolicies,
            SendStatusReport
        }

        private static readonly string[] commandNames =
        {
            null, "create-backup", "run-profile", "verify-stores", "maintain-filesystem-databases", "rebuild-store-indexes",
            "directory-sync", "process-retention-policies", "send-status-report"
        };

        /// <summary>
        /// The words of the command line; double quotes group a word and are dropped.
        /// </summary>
        public static string[] Split(string commandLine)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in commandLine ?? "")
            {
                if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (word != null)
                        words.Add(word.ToString());
                    word = null;
                }
                else
                {
                    word = word ?? new StringBuilder();
                    if (c == '"')
                        quoted = !quoted;
                    else
                        word.Append(c);
                }
            }
            if (word != null)
                words.Add(word.ToString());
            return words.ToArray();
        }

        /// <summary>
        /// Whether the command line is a command of the job tool, with its quotes closed.
        /// </summary>
        public static bool ValidateCommandLine(string commandLine)
        {
            return commandLine != null && commandLine.Count(c => c == '"') % 2 == 0 && Array.IndexOf(commandNames, Split(commandLine).FirstOrDefault()) > 0;
        }

        /// <summary>
        /// The command of the job tool that the command line runs; Custom for any other.
        /// </summary>
        public static JobCommand ExtractValidatedCommandFromCommandLine(string commandLine)
        {
            return ValidateCommandLine(commandLine) ? (JobCommand)Array.IndexOf(commandNames, Split(commandLine)[0]) : JobCommand.Custom;
        }

        /// <summary>
        /// The command line of the command with the parameters, given as name and value after
        /// each other.
        /// </summary>
        public static string CreateCommandLine(JobCommand command, params string[] parameters)
        {
            StringBuilder commandLine = new StringBuilder(commandNames[(int)command]);
            for (int i = 0; i + 1 < parameters.Length; i += 2)
                commandLine.Append(" --").Append(parameters[i]).Append("=\"").Append(parameters[i + 1]).Append('"');
            return commandLine.ToString();
        }
    }
}
