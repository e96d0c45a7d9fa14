/// <summary>
/// A hosted page that takes arguments, may refuse to close, and states its PageOptions.
/// </summary>
internal interface IExtendedPage : IHostedPage
{
    void Initialize(object[] args);

    void InitializedAndShown();

    bool CloseQuery();

    PageOptions Options { get; }


}
