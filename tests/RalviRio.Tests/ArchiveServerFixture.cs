extern alias server;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using ServerProgram = server::RalviRio.ServerProgram;
using SessionHost = server::RalviRio.SessionHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The archive server stand-in on a new, empty archive directory, answering on a free port.
/// </summary>
public sealed class ArchiveServerFixture : IDisposable
{
    private readonly SessionHost host;
    private readonly HttpListener listener;

    public ArchiveServerFixture()
    {
        DataDirectory = Path.Combine(Path.GetTempPath(), "ralvirio-archive-" + Guid.NewGuid().ToString("N"));
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        host = ServerProgram.OpenArchive(DataDirectory);
        listener = ServerProgram.Listen(host, port);
        Server = "localhost:" + port;
    }

    public string DataDirectory { get; private set; }

    public string Server { get; private set; }

    public void Dispose()
    {
        listener.Close();
        host.Dispose();
        Directory.Delete(DataDirectory, true);
    }
}
