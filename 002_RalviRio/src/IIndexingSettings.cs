/// <summary>
/// Mutable indexing options: target folder, attachment types, whether attachments are indexed, and
/// recursion depth.
/// </summary>
internal interface IIndexingSettings
{
    string BaseTargetFolder { get; set; }

    string[] IndexAttachments { get; set; }

    bool AttachmentsShouldBeIndexed { get; set; }

    int RecursionDepth { get; set; }

}
