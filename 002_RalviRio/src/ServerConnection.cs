/*
 * Each call on Intf goes through a transparent proxy, which hands it to Call; Call wraps it in an
 * RpcRequest, and Send posts it to the server's "rpc" address. The session object holds the logon
 * result, which supplies the session ID and user name. AuthenticateAndInitialize must run first,
 * because UserName and ServerEnvironmentInfo read that result. While RetryTimeout is above zero,
 * failed connections are retried and reported through the Disconnected and Reconnected events.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

/// <summary>
/// A session with a remote archive server: each Intf call is an HTTP POST to the server.
/// The server name is "host:port", "host" (port 8091) or a full http(s) address.
/// </summary>
internal sealed class ServerConnection : ClientSession, IDisposable
{
    /// <summary>
    /// Used only when the server name has no colon.
    /// </summary>
    public const int DefaultPort = 8091;

    private readonly Uri address;
    private readonly MSBinaryString passwordHash;
    private readonly ServerAuthentication.AuthenticationMode authenticationMode;
    private readonly CultureInfo culture;
    private readonly IServerInterface intf;
    private string userName;
    private LogonResult logon;
    private bool disconnected;

    public ServerConnection(string server, MSBinaryString passwordHash, string userName, bool unattended, ServerAuthentication.AuthenticationMode authenticationMode, CultureInfo culture)
    {
        Host = server;
        address = ToAddress(server);
        this.passwordHash = passwordHash;
        this.userName = userName;
        this.authenticationMode = authenticationMode;
        this.culture = culture;
        // The proxy keeps a reference to this connection, so every interface call uses this
        // object's address, logon and retry setting.
        intf = (IServerInterface)new IntfProxy(this).GetTransparentProxy();
    }

    /// <summary>
    /// Logon with a user name and password.
    /// </summary>
    public ServerConnection(string server, string userName, string password, bool unattended, object reserved, CultureInfo culture)
        : this(server, PasswordAuthentication(server, ref userName, password, false, null, out _, out _), userName, unattended, ServerAuthentication.AuthenticationMode.Standard, culture)
    {
        // The chained call trims userName through ref before the main constructor stores it, and
        // hashes it with the password. Only this constructor sets the flag.
        LoggedInWithUserNameAndPassword = true;
    }

    /// <summary>
    /// Windows logon as the user of this process.
    /// </summary>
    public ServerConnection(string server, bool unattended, object reserved, CultureInfo culture)
        : this(server, null, Environment.UserDomainName + "\\" + Environment.UserName, unattended, ServerAuthentication.AuthenticationMode.Windows, culture)
    {
    }

    public bool LoggedInWithUserNameAndPassword { get; private set; }

    public string Host { get; private set; }

    public RemoteCertificateValidationCallback RemoteCertificateValidationCallback { get; set; }

    /// <summary>
    /// Seconds a call that can't reach the server is tried again (0: not at all).
    /// </summary>
    public int RetryTimeout { get; set; }

    public event EventHandler Disconnected;

    public event EventHandler Reconnected;

    public override IServerInterface Intf
    {
        get { return intf; }
    }

    /// <summary>
    /// This reads logon, which is set by AuthenticateAndInitialize and cleared by Dispose; outside
    /// that span it dereferences null.
    /// </summary>
    public override string UserName
    {
        get { return logon.UserName; }
    }

    public override ServerEnvironmentInfo ServerEnvironmentInfo
    {
        get { return logon.ServerEnvironmentInfo; }
    }

    public static MSBinaryString PasswordAuthentication(string server, ref string userName, string password, bool checkStrength, string reserved, out bool passwordBlank, out string weakPasswordReason)
    {
        // A null user name becomes empty before hashing, so the hash is always computed over a
        // string.
        userName = (userName ?? "").Trim();
        passwordBlank = string.IsNullOrEmpty(password);
        // The length test runs only when checkStrength is true: a 7-character password gets the
        // message, an 8-character one gets null.
        weakPasswordReason = checkStrength && (password ?? "").Length < 8 ? "The password is shorter than 8 characters." : null;
        return new MSBinaryString(PasswordHash.Compute(userName, password));
    }

    /// <summary>
    /// Windows logon as the user of this process; the server decides whether it takes it.
    /// </summary>
    public static MSBinaryString WindowsAuthentication(string server, ref string userName)
    {
        // The ref name is overwritten with the process's domain and user; the null return means no
        // password hash is sent.
        userName = Environment.UserDomainName + "\\" + Environment.UserName;
        return null;
    }

    public void AuthenticateAndInitialize()
    {
        // This first call carries Guid.Empty as its session ID, because logon is still null.
        // Windows mode sends a null hash and true for its flag.
        logon = (LogonResult)Call(RpcRequest.LogonMethod, new object[] { userName, passwordHash == null ? null : passwordHash.ToArray(), authenticationMode == ServerAuthentication.AuthenticationMode.Windows, culture == null ? null : culture.Name }).Result;
        // The server's spelling of the user name replaces the local one for later use.
        userName = logon.UserName;
    }

    public void Dispose()
    {
        logon = null;
    }

    private static Uri ToAddress(string server)
    {
        if (server == null)
            throw new ArgumentNullException("server");
        if (server.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || server.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            return new Uri(new Uri(server), "rpc");
        return new Uri("http://" + (server.Contains(":") ? server : server + ":" + DefaultPort) + "/rpc");
    }

    private RpcResponse Call(string method, object[] args)
    {
        // The session ID is taken once per call, so a retried request keeps the ID it started
        // with.
        RpcRequest request = new RpcRequest { SessionID = logon == null ? Guid.Empty : logon.SessionID, Method = method, Args = args };
        // The deadline is fixed before the first try. With RetryTimeout 0 the deadline has already
        // passed, so the first failure is thrown.
        DateTime retryUntil = DateTime.UtcNow.AddSeconds(RetryTimeout);
        while (true)
        {
            RpcResponse response;
            try
            {
                response = Send(request);
            }
            catch (WebException ex) when (ex.Status != WebExceptionStatus.ProtocolError && DateTime.UtcNow < retryUntil)
            {
                // The flag makes Disconnected fire once per outage, not once per failed try.
                if (!disconnected)
                {
                    disconnected = true;
                    Disconnected?.Invoke(this, EventArgs.Empty);
                }
                // Tries are spaced one second apart, so RetryTimeout 10 allows roughly ten further
                // tries. A ProtocolError (an HTTP error status) is never retried.
                Thread.Sleep(1000);
                continue;
            }
            // Reconnected fires on the first response after an outage, before any server-side
            // error in it is thrown.
            if (disconnected)
            {
                disconnected = false;
                Reconnected?.Invoke(this, EventArgs.Empty);
            }
            // An error raised on the server is rethrown here, and the proxy then passes it on to
            // the caller.
            if (response.Error != null)
                throw response.Error;
            return response;
        }
    }

    private RpcResponse Send(RpcRequest request)
    {
        HttpWebRequest http = (HttpWebRequest)WebRequest.Create(address);
        http.Method = "POST";
        http.ContentType = "application/octet-stream";
        // With no timeout, a request that reaches the server waits as long as the server takes;
        // only connection failures lead to retries.
        http.Timeout = Timeout.Infinite;
        // The callback is applied per request only when one is set; otherwise the default
        // certificate check applies.
        if (RemoteCertificateValidationCallback != null)
            http.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
        // The request body must be written and closed before GetResponse sends it.
        using (Stream body = http.GetRequestStream())
            RpcSerializer.Write(body, request);
        using (WebResponse response = http.GetResponse())
        using (Stream body = response.GetResponseStream())
            return RpcSerializer.Read<RpcResponse>(body);
    }

    /// <summary>
    /// Turns each call of the IServerInterface proxy into a server call.
    /// </summary>
    private sealed class IntfProxy : RealProxy
    {
        private readonly ServerConnection connection;

        public IntfProxy(ServerConnection connection) : base(typeof(IServerInterface))
        {
            this.connection = connection;
        }

        /// <summary>
        /// Exceptions are returned inside a ReturnMessage rather than thrown, so the caller of the
        /// interface method sees them thrown at its own call.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            try
            {
                RpcResponse response = connection.Call(call.MethodName, call.Args);
                // response.Args carries the values of out and ref parameters back to the caller.
                return new ReturnMessage(response.Result, response.Args, response.Args.Length, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }
    }
}
