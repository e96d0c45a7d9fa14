/*
 * Stores stream entries addressed by a container number and an entry index; a write returns that
 * new address through out parameters, and reads, lengths and hashes take it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

internal interface IEntryContainerStore : IDisposable
{
    void ReadEntry(long container, int entry, Stream toStream);

    long ReadEntryLength(long container, int entry);

    string ComputeEntryHash(long container, int entry);

    void WriteEntry(Stream fromStream, bool compress, out long container, out int entry);

    Dictionary<long, string> GetAllContainers();

    long GetFileSize();

    void Compact(long container, BitArray entries);

    string EncryptionKey { set; }

}
