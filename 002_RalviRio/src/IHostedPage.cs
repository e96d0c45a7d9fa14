/// <summary>
/// A page embedded in the main form host, with its own Initialize step.
/// </summary>
internal interface IHostedPage
{
    IMainFormHost Host { get; set; }

    void Initialize();
}
