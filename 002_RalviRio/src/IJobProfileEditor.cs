/// <summary>
/// Editor for a job and its profile type.
/// </summary>
internal interface IJobProfileEditor
{
    ArchiveJob Job { set; get; }

    char? ProfileType { set; get; }

    bool CheckValidity();
}
