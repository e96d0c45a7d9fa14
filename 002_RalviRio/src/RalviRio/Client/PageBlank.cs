using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// The empty page shown when no page is open or the page could not be created.
    /// </summary>
    internal sealed class PageBlank : MSUserControl
    {
    }
}
