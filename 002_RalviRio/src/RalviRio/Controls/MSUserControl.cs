using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Base of the application's user controls. Public, because public controls derive from it.
    /// </summary>
    public class MSUserControl : UserControl
    {
    }
}
