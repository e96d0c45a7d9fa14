using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Base of the application's forms. Public, because the public MainForm derives from it.
    /// </summary>
    public class MSForm : Form
    {
    }
}
