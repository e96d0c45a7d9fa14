/*
 * Turns a WorkerReport tree into plain text: the result message, any report messages, each folder
 * with errors and its failing items, then each child report recursively. Errors are numbered in
 * order, and their details are printed at the end of the report that collected them.
 */
using System;
using System.Collections.Generic;
using System.Text;

static class ResultReportFormatter
{
    public static String GetResultText(WorkerReport report)
    {
        StringBuilder sb = new StringBuilder();
        GetResultText(report, sb);
        return sb.ToString();
    }

    private static void GetResultText(WorkerReport report, StringBuilder sb)
    {
        // Numbering is local to each call, so a child report restarts at Error #1 and prints its
        // own details before the parent's detail sections follow.
        List<String> errors = new List<String>();

        sb.AppendLine(report.ResultMessage);

        bool hasMessages = false;
        foreach (ReportMessage m in report.GetMessages())
        {
            // A blank line separates the result message from the messages only when at least one
            // message exists.
            if (!hasMessages)
            {
                sb.AppendLine();
                hasMessages = true;
            }
            sb.AppendLine(m.Type + ": " + m.Text);
        }

        foreach (FolderReport folder in report.GetFoldersWithErrors())
        {
            sb.AppendLine();
            sb.AppendLine("[" + folder.DisplayText + "]");

            if (folder.ErrorMessage != null)
            {
                // Details are added before printing, so errors.Count is the number just assigned,
                // e.g. the third error prints as Error #3.
                errors.Add(folder.ErrorDetails);
                sb.AppendLine();
                sb.AppendLine("Error #" + errors.Count + ": " + folder.ErrorMessage);
            }

            foreach (ItemReport item in folder.GetItemsWithErrors())
            {
                errors.Add(item.ErrorDetails);
                sb.AppendLine();
                sb.AppendLine("    " + (item.DisplayText ?? "(unknown item)"));
                sb.AppendLine("    Error #" + errors.Count + ": " + (item.ErrorMessage ?? "(unknown error)"));
            }
        }

        List<WorkerReport> childReports = new List<WorkerReport>(report.GetChildReports());
        if ((childReports != null) && (childReports.Count > 0))
        {
            foreach (WorkerReport child in childReports)
            {
                sb.AppendLine();
                sb.AppendLine("*** " + (child.ProfileName ?? "Unnamed Profile") + " ***");
                sb.AppendLine();

                GetResultText(child, sb);
            }
        }

        for (int i = 0; i < errors.Count; ++i)
        {
            sb.AppendLine();
            sb.AppendLine("*** Error #" + (i + 1) + " Details ***");
            sb.AppendLine();
            sb.AppendLine(errors[i].Trim());
        }
    }
}
