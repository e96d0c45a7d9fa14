/*
 * A combo box with nothing added to the standard ComboBox.
 */
using System.Windows.Forms;

namespace RalviRio.Controls
{
    internal class MSComboBox : ComboBox
    {
    }
}
