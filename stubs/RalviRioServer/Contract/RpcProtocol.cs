// Stand-in for the archive server's wire protocol: a call of IServerInterface (or the logon)
// is one HTTP POST to /rpc whose body is the BinaryFormatter form of an RpcRequest; the answer
// is an RpcResponse. Types are matched by full name, since client and server are separate programs.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using RalviRio.Common.Types;

namespace RalviRio.Common.Interfaces
{
    [Serializable]
    public class RpcRequest
    {
        public const string LogonMethod = "#Logon";

        public Guid SessionID;
        public string Method;
        public object[] Args;
    }

    [Serializable]
    public class RpcResponse
    {
        public object Result;
        public object[] Args;
        public Exception Error;
    }

    [Serializable]
    public class LogonResult
    {
        public Guid SessionID;
        public string UserName;
        public ServerEnvironmentInfo ServerEnvironmentInfo;
    }

    public static class RpcSerializer
    {
        private sealed class ByNameBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                return Type.GetType(typeName + ", " + assemblyName, LoadAssembly, FindType, true);
            }

            /// <summary>
            /// The other program's assembly is not there: its types are looked up here.
            /// </summary>
            private static Assembly LoadAssembly(AssemblyName name)
            {
                try
                {
                    return Assembly.Load(name);
                }
                catch (IOException)
                {
                    return typeof(RpcSerializer).Assembly;
                }
            }

            /// <summary>
            /// A type of the protocol is always this program's own, also where the other program's
            /// assembly is loaded beside it.
            /// </summary>
            private static Type FindType(Assembly assembly, string name, bool ignoreCase)
            {
                return typeof(RpcSerializer).Assembly.GetType(name, false, ignoreCase) ?? assembly.GetType(name, false, ignoreCase);
            }
        }

        private static BinaryFormatter CreateFormatter()
        {
            return new BinaryFormatter { Binder = new ByNameBinder(), AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple };
        }

        public static void Write(Stream stream, object value)
        {
            CreateFormatter().Serialize(stream, value);
        }

        public static T Read<T>(Stream stream)
        {
            return (T)CreateFormatter().Deserialize(stream);
        }
    }
}
