// Stand-in for the archive server's error types: thrown by the stand-in engine and caught by the client.
using System;
using System.Runtime.Serialization;

namespace RalviRio.Common.Interfaces
{
    /// <summary>
    /// Error types carried to the client in RpcResponse.Error by BinaryFormatter, so each has a
    /// protected serialization constructor; LoginDelayedException also writes DelayedBySeconds in
    /// GetObjectData and reads it back in that constructor.
    /// </summary>
    [Serializable]
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }

        protected ServerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ServerLoginFailedException : ServerException
    {
        public ServerLoginFailedException() : base("The logon failed: unknown user name or wrong password.") { }

        protected ServerLoginFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class LoginDelayedException : ServerException
    {
        public LoginDelayedException(int delayedBySeconds)
            : base("Too many failed logons: the next logon is possible in " + delayedBySeconds + " seconds.")
        {
            DelayedBySeconds = delayedBySeconds;
        }

        protected LoginDelayedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            DelayedBySeconds = info.GetInt32("DelayedBySeconds");
        }

        public int DelayedBySeconds { get; private set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("DelayedBySeconds", DelayedBySeconds);
        }
    }

    [Serializable]
    public class LoginDisabledBySafeModeException : ServerException
    {
        public LoginDisabledBySafeModeException() : base("The server runs in safe mode: logons are disabled.") { }

        protected LoginDisabledBySafeModeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ServerAccessDeniedException : ServerException
    {
        public ServerAccessDeniedException() : base("Access denied.") { }

        protected ServerAccessDeniedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ServerCancelledException : ServerException
    {
        public ServerCancelledException() : base("The operation has been cancelled.") { }

        protected ServerCancelledException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
