/// <summary>
/// Marks an RPC message as a call, a result, or an exception.
/// </summary>
internal enum RpcMessageType
{
    CALL,
    RESULT,
    EXCEPTION
}
