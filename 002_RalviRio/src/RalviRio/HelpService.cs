using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RalviRio.Core;

namespace RalviRio
{
    /// <summary>
    /// A window that names the help topic for what it shows.
    /// </summary>
    internal interface IHelpSource
    {
        string GetHelpTopicId();
    }

    /// <summary>
    /// Opens the help page of a topic: Help\TOPIC.html beside the program.
    /// </summary>
    internal static class HelpService
    {
        /// <summary>
        /// The topic of a control: its type name.
        /// </summary>
        public static string GetControlHelpTopicId(Control control)
        {
            return control.GetType().Name;
        }

        public static void ProcessHelpRequest(Control control)
        {
            IHelpSource source = control as IHelpSource;
            string topic = (source != null ? source.GetHelpTopicId() : null) ?? GetControlHelpTopicId(control);
            string page = Path.Combine(MSEnv.AppDir ?? ".", "Help", topic + ".html");
            if (File.Exists(page))
                Process.Start(new ProcessStartInfo(page) { UseShellExecute = true });
            else
                MessageBox.Show(control, "No help is installed for '" + topic + "'.", control.Text);
        }
    }

    /// <summary>
    /// F1 in any window of the program opens the help of the active window.
    /// </summary>
    internal static class HelpKeyListener
    {
        private sealed class F1Filter : IMessageFilter
        {
            private const int WM_KEYDOWN = 0x0100;

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_KEYDOWN || (Keys)(int)m.WParam != Keys.F1 || Form.ActiveForm == null)
                    return false;
                HelpService.ProcessHelpRequest(Form.ActiveForm);
                return true;
            }
        }

        public static void StartListeningToF1()
        {
            Application.AddMessageFilter(new F1Filter());
        }
    }
}
