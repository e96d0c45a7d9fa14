/*
 * Typed property container in which each value is written and read under a uint index. It has
 * paired Write and Read methods for ints, shorts, doubles, floats, narrow and wide strings, byte
 * streams, booleans, longs and nested archives, and list forms of most of these. Because an
 * archive can hold other archives, it can express tree-shaped data.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// It is disposable, so whoever creates an archive releases it when finished.
/// </summary>
internal interface IPropertyArchive : IDisposable
{
    void WriteInt(uint idx, int val);

    void WriteShort(uint idx, short val);

    void WriteDouble(uint idx, double val);

    void WriteFloat(uint idx, float val);

    void WriteString(uint idx, string str);

    void WriteWString(uint idx, string str);

    void WriteBuffer(uint idx, Stream pBuffer);

    void WriteBuffer(uint idx, Stream pBuffer, long length);

    void WriteBool(uint idx, bool val);

    void WriteInt64(uint idx, long val);

    /// <summary>
    /// Nests a whole archive under one index, which is what gives the container its tree structure.
    /// </summary>
    void WriteArchive(uint idx, IPropertyArchive archive);


    /// <summary>
    /// The list writers take List values rather than arrays, and the matching readers return Lists.
    /// </summary>
    void WriteIntArray(uint idx, List<int> val);

    void WriteShortArray(uint idx, List<short> val);

    void WriteDoubleArray(uint idx, List<double> val);

    void WriteFloatArray(uint idx, List<float> val);

    void WriteStringArray(uint idx, List<string> pStrArr);

    void WriteWStringArray(uint idx, List<string> pStrArr);

    void WriteBoolArray(uint idx, List<bool> val);

    void WriteInt64Array(uint idx, List<long> val);

    void WriteArchiveArray(uint idx, List<IPropertyArchive> val);


    /// <summary>
    /// Each reader matches a writer by type, except that both WriteBuffer overloads are read back
    /// through the single ReadBuffer.
    /// </summary>
    int ReadInt(uint idx);

    short ReadShort(uint idx);

    double ReadDouble(uint idx);

    float ReadFloat(uint idx);

    string ReadString(uint idx);

    string ReadWString(uint idx);

    Stream ReadBuffer(uint idx);

    bool ReadBool(uint idx);

    long ReadInt64(uint idx);

    IPropertyArchive ReadArchive(uint idx);


    List<int> ReadIntArray(uint idx);

    List<short> ReadShortArray(uint idx);

    List<double> ReadDoubleArray(uint idx);

    List<float> ReadFloatArray(uint idx);

    List<string> ReadStringArray(uint idx);

    List<string> ReadWStringArray(uint idx);

    List<bool> ReadBoolArray(uint idx);

    List<long> ReadInt64Array(uint idx);

    List<IPropertyArchive> ReadArchiveArray(uint idx);
}
