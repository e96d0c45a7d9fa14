/*
 * A button used by MSForm for its OK, Cancel and Close buttons.
 */
using System.Windows.Forms;

namespace RalviRio.Controls
{
    internal class MSButton : Button
    {
    }
}
