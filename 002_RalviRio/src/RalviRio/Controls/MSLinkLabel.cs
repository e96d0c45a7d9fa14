/*
 * A link label with nothing added to the standard LinkLabel.
 */
using System.Windows.Forms;

namespace RalviRio.Controls
{
    internal class MSLinkLabel : LinkLabel
    {
    }
}
