/// <summary>
/// Page hosted in the main window.
/// </summary>
internal interface IHostedPage : IHostedComponent
{
    void Initialize(object[] args);

    void InitializedAndShown();

    /// <summary>
    /// Returning false keeps the page open.
    /// </summary>
    bool CloseQuery();

    WindowOptions Options { get; }


}
