/*
 * RPC transport that connects, sends and receives RpcMessage objects, and carries a data stream.
 */
using System.IO;

internal interface IRpcTransport
{
    int Connect();
    void Close();
    void Send(RpcMessage archive);
    RpcMessage Recv();

    bool IsConnected { get; }


    void SetData(Stream stream);
    Stream GetData();
}
