/*
 * Wraps a byte array that outside code can neither see nor change, and compares by content.
 */
using System;
using System.Linq;

namespace RalviRio.Common.Types
{
    /// <summary>
    /// An immutable byte string, such as a password hash or a worker ID.
    /// </summary>
    [Serializable]
    public sealed class MSBinaryString
    {
        private readonly byte[] bytes;

        public MSBinaryString(byte[] bytes)
        {
            // Copied, so later changes to the caller's array never reach this value.
            this.bytes = (byte[])bytes.Clone();
        }

        public byte[] ToArray()
        {
            return (byte[])bytes.Clone();
        }

        public override bool Equals(object obj)
        {
            MSBinaryString other = obj as MSBinaryString;
            return other != null && bytes.SequenceEqual(other.bytes);
        }

        public override int GetHashCode()
        {
            // For example, bytes 01 02 give (17*31+1)*31+2 = 16370; equal contents give equal
            // hashes.
            return bytes.Aggregate(17, (hash, b) => hash * 31 + b);
        }

        public override string ToString()
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
