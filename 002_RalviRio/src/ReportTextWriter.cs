/*
 * Renders an OperationReport and its child reports as plain text. The private overload writes the
 * result message, then any messages, then each folder with errors and its failing items as
 * numbered errors. It then recurses into the child reports, each under its profile name, and ends
 * with a detail section for each numbered error.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Writes operation reports as plain text for command line programs
/// </summary>
internal static class ReportTextWriter
{
	public static string GetResultText(OperationReport report)
	{
		StringBuilder sb = new StringBuilder();
		GetResultText(report, sb);
		return sb.ToString();
	}

	private static void GetResultText(OperationReport report, StringBuilder sb)
	{
		// The list is local to each call, so numbering restarts at #1 in every child report, and a
		// parent's detail sections come after all its children's text.
		List<string> errors = new List<string>();

		sb.AppendLine(report.ResultMessage);

		bool messageHeaderAdded = false;
		foreach (ReportMessage msg in report.GetMessages())
		{
			// A single blank line separates the messages from the result message, and only when
			// there is at least one message.
			if (!messageHeaderAdded)
			{
				sb.AppendLine();
				messageHeaderAdded = true;
			}

			sb.AppendLine(msg.Type.ToString() + ": " + msg.Text);
		}

		foreach (FolderReport folder in report.GetFoldersWithErrors())
		{
			sb.AppendLine();
			sb.AppendLine("[" + folder.DisplayText + "]");

			if (folder.ErrorMessage != null)
			{
				// Numbers follow collection order: a folder error followed by two item errors
				// gives #1, #2 and #3, matching the detail sections below.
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

		List<OperationReport> childReports = new List<OperationReport>(report.GetChildReports());
		if (childReports != null && childReports.Count > 0)
		{
			foreach (OperationReport childReport in childReports)
			{
				sb.AppendLine();
				sb.AppendLine("*** " + (childReport.ProfileName ?? "Unnamed Profile") + " ***");
				sb.AppendLine();

				GetResultText(childReport, sb);
			}
		}

		for (int i = 0; i < errors.Count; i++)
		{
			sb.AppendLine();
			sb.AppendLine("*** Error #" + (i + 1) + " Details ***");
			sb.AppendLine();
			// Details are trimmed so surrounding whitespace does not add extra blank lines.
			sb.AppendLine(errors[i].Trim());
		}
	}
}
