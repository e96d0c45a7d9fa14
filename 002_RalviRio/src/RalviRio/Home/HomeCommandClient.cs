using System.IO;
using System.IO.Pipes;

namespace RalviRio.Home
{
    /// <summary>
    /// Passes the command of a second start to the running instance over its named pipe.
    /// </summary>
    internal static class HomeCommandClient
    {
        public static void Send(string[] command)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", HomeApplication.GetPipeName(), PipeDirection.Out))
            {
                pipe.Connect(10000);
                using (BinaryWriter writer = new BinaryWriter(pipe))
                {
                    writer.Write(command.Length);
                    foreach (string part in command)
                    {
                        writer.Write(part);
                    }
                }
            }
        }
    }
}
