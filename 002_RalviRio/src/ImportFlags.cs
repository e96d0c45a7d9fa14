/*
 * Power-of-two flags, so capabilities combine bitwise; for example, RandomAccess and Purge
 * together give 1 + 8 = 9.
 */
using System;

[Flags]
public enum ImportFlags
{
    None = 0,
    RandomAccess = 1,
    InboxFolderDetection = 2,
    MapiBased = 4,
    Purge = 8,
    StoreHints = 16,
    ReadOnlyFolders = 32
}
