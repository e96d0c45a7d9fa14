/// <summary>
/// Component that gets Host set before Initialize runs.
/// </summary>
internal interface IHostedComponent
{
    IMainHost Host { get; set; }

    void Initialize();
}
