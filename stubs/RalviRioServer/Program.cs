// Stand-in for the archive server: RalviRioServer.exe --data DIR --port PORT creates the archive
// in an empty DIR or opens the one there, and answers the client's calls on 127.0.0.1:PORT.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal static class ServerProgram
    {
        private sealed class ServerProduct : ProductInfoBase
        {
            public ProductType ProductType { get { return ProductType.Server; } }
            public string CloudInstanceID { get { return null; } }
            public string CloudInstanceURLAlias { get { return null; } }
            public string SoftwareProvidedBy { get { return null; } }
            public void UpdateCertificateThumbprint(string thumbprint) { }
        }

        public static int Main(string[] args)
        {
            string data = null;
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data")
                    data = args[i + 1];
                else if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
            }
            if (data == null || port == 0)
            {
                Console.Error.WriteLine("Usage: RalviRioServer.exe --data DIR --port PORT");
                return 1;
            }
            using (SessionHost host = OpenArchive(data))
            using (HttpListener listener = Listen(host, port))
            {
                Console.WriteLine("RalviRio archive server stand-in: " + host.Database.FullPath + " on 127.0.0.1:" + port + " (Ctrl+C or SIGTERM ends it)");
                WaitForStopSignal();
            }
            return 0;
        }

        /// <summary>
        /// Waits for Ctrl+C (SIGINT) or SIGTERM. The handlers are set once the archive is open,
        /// since the embedded Firebird client sets its own, which do not end the process.
        /// </summary>
        private static void WaitForStopSignal()
        {
            using (UnixSignal interrupt = new UnixSignal(Signum.SIGINT))
            using (UnixSignal terminate = new UnixSignal(Signum.SIGTERM))
                UnixSignal.WaitAny(new[] { interrupt, terminate });
            Console.WriteLine("Stopping: closing the archive.");
        }

        public static SessionHost OpenArchive(string data)
        {
            if (!File.Exists(Path.Combine(data, RalviRioDatabase.MasterFileName)))
                RalviRioDatabase.Create(data, ProductType.Server, "admin", null);
            RalviRioDatabase database = RalviRioDatabase.Open(data, ProductType.Server, null, null, null, null, null, false, false);
            return new SessionHost(new ServerProduct(), database.FullPath, null, database, null, Path.Combine(database.FullPath, "Cache"), false);
        }

        /// <summary>
        /// Answers each POST to /rpc on its own thread until the listener is closed.
        /// </summary>
        public static HttpListener Listen(SessionHost host, int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Thread accept = new Thread(delegate ()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(delegate { Answer(host, context); });
                }
            });
            accept.IsBackground = true;
            accept.Start();
            return listener;
        }

        private static void Answer(SessionHost host, HttpListenerContext context)
        {
            RpcResponse response = new RpcResponse();
            try
            {
                RpcRequest request = RpcSerializer.Read<RpcRequest>(context.Request.InputStream);
                response.Args = request.Args;
                if (request.Method == RpcRequest.LogonMethod)
                {
                    response.Result = host.Logon((string)request.Args[0], (byte[])request.Args[1], (bool)request.Args[2]);
                }
                else
                {
                    MethodInfo method = typeof(IServerInterface).GetMethod(request.Method);
                    if (method == null)
                        throw new ServerException("Unknown server call '" + request.Method + "'.");
                    response.Result = method.Invoke(host.GetSession(request.SessionID), request.Args);
                }
            }
            catch (TargetInvocationException ex)
            {
                response.Error = ex.InnerException;
            }
            catch (Exception ex)
            {
                response.Error = ex;
            }
            MemoryStream body = new MemoryStream();
            try
            {
                RpcSerializer.Write(body, response);
            }
            catch (SerializationException ex)
            {
                // An error of a library (such as Firebird's) that can't travel is sent as its text.
                Exception failed = response.Error ?? ex;
                body.SetLength(0);
                RpcSerializer.Write(body, new RpcResponse { Error = new ServerException(failed.GetType().Name + ": " + failed.Message) });
            }
            try
            {
                context.Response.ContentType = "application/octet-stream";
                context.Response.OutputStream.Write(body.GetBuffer(), 0, (int)body.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Answer failed: " + ex.Message);
            }
            finally
            {
                context.Response.Close();
            }
        }
    }
}
