/*
 * Starts the archive server code in-process, as ServerProgram's OpenArchive and Listen, on a new
 * temporary directory, so tests can log on over HTTP through Server. xUnit creates one instance
 * for each test class that asks for it. The assembly-wide CollectionBehavior stops test classes
 * from running at the same time, because they share static client state, Console output and open
 * forms. The admin password is tracked by a flag that ChangeDefaultPassword and
 * ResetDefaultPassword keep up to date, so tests can ask for either state in any order.
 */
extern alias server;
using System;
using System.IO;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;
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
        // Port 0 lets the OS pick a free loopback port; the probe is then stopped so that
        // HttpListener can bind that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        host = ServerProgram.OpenArchive(DataDirectory);
        listener = ServerProgram.Listen(host, port);
        // The "host:port" form that ServerConnection takes.
        Server = "localhost:" + port;
    }

    public string DataDirectory { get; private set; }

    public string Server { get; private set; }

    public const string NewAdminPassword = "s3cret-Password";

    /// <summary>
    /// Lets ChangeDefaultPassword run once; it is only correct while the password is changed
    /// through the two methods below.
    /// </summary>
    private bool passwordChanged;

    /// <summary>
    /// Changes the default password of admin to NewAdminPassword, as the login dialog does.
    /// </summary>
    public void ChangeDefaultPassword()
    {
        if (passwordChanged)
            return;
        string user = "admin";
        using (ServerConnection connection = new ServerConnection(Server, user, "admin", false, null, null))
        {
            connection.AuthenticateAndInitialize();
            // Both the old and the new password go over as hashes from PasswordHash.Compute, taken
            // over the user name and the password.
            connection.Intf.SessionChangePassword(PasswordHash.Compute(user, "admin"), PasswordHash.Compute(user, NewAdminPassword));
        }
        passwordChanged = true;
    }

    public void ResetDefaultPassword()
    {
        using (var connection = host.Database.OpenMaster())
            host.Database.Execute(connection, "UPDATE USERS SET PASSWORDHASH = @p0 WHERE NAME = 'admin'", Convert.ToBase64String(PasswordHash.Compute("admin", "admin")));
        passwordChanged = false;
    }

    public void CreateUser(string name, string password, bool isAdmin)
    {
        host.Database.CreateUser(name, password, isAdmin);
    }

    public void Dispose()
    {
        listener.Close();
        host.Dispose();
        // Deleting the directory also removes files the tests wrote there, such as the
        // command-line output files.
        Directory.Delete(DataDirectory, true);
    }
}
