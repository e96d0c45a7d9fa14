/*
 * Lets a report viewer walk one worker's result: its messages, its folders with errors and those
 * folders' items, and nested reports of child workers.
 */
using System.Collections.Generic;

/// <summary>
/// A worker that reports its result per folder and item.
/// </summary>
internal interface WorkerReport
{
    string ProfileName { get; }

    string ResultMessage { get; }

    IEnumerable<ReportMessage> GetMessages();

    IEnumerable<FolderReport> GetFoldersWithErrors();

    IEnumerable<WorkerReport> GetChildReports();
}

internal sealed class ReportMessage
{
    public string Type { get; set; }

    public string Text { get; set; }
}

internal sealed class FolderReport
{
    private readonly List<ItemReport> items = new List<ItemReport>();

    public string DisplayText { get; set; }

    public string ErrorMessage { get; set; }

    public string ErrorDetails { get; set; }

    public List<ItemReport> Items
    {
        get { return items; }
    }

    public IEnumerable<ItemReport> GetItemsWithErrors()
    {
        // An item counts as failed when it has either a message or details. FindAll returns a new
        // list, so changing the result leaves Items untouched.
        return items.FindAll(item => item.ErrorMessage != null || item.ErrorDetails != null);
    }
}

internal sealed class ItemReport
{
    public string DisplayText { get; set; }

    public string ErrorMessage { get; set; }

    public string ErrorDetails { get; set; }
}
