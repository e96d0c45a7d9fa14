using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows.Forms;
using RalviRio.Client;

namespace RalviRio.Home
{
    /// <summary>
    /// Receives the commands that later starts send (HomeCommandClient) and runs them on the main
    /// form, one after the other, until the process ends.
    /// </summary>
    internal sealed class HomeCommandServerForMainForm
    {
        private readonly MainForm mainForm;

        public HomeCommandServerForMainForm(MainForm mainForm)
        {
            this.mainForm = mainForm;
        }

        public void Start()
        {
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Listen()
        {
            while (!mainForm.IsDisposed)
            {
                string[] command;
                using (NamedPipeServerStream pipe = new NamedPipeServerStream(HomeApplication.GetPipeName(), PipeDirection.In))
                {
                    pipe.WaitForConnection();
                    using (BinaryReader reader = new BinaryReader(pipe))
                    {
                        command = new string[reader.ReadInt32()];
                        for (int i = 0; i < command.Length; i++)
                        {
                            command[i] = reader.ReadString();
                        }
                    }
                }
                try
                {
                    mainForm.Invoke(new MethodInvoker(() => mainForm.ExecuteHomeCommand(command)));
                }
                catch (InvalidOperationException) when (mainForm.IsDisposed || !mainForm.IsHandleCreated)
                {
                    // The main window has closed: no later command is run.
                    return;
                }
            }
        }
    }
}
