/// <summary>
/// Hooks for a page being shown, with a test-only mode, and for a page being accepted; each returns
/// a bool.
/// </summary>
internal interface IPageLifecycle
{
    bool PageShowing(bool testOnly);

    bool PageAccepting();
}
