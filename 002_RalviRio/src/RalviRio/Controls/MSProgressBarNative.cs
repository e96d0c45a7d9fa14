using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// The application's progress bar, drawn by the system.
    /// </summary>
    internal sealed class MSProgressBarNative : ProgressBar
    {
    }
}
