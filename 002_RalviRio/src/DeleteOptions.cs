/*
 * Flag set that adjusts deletion; values combine bitwise, and None means no adjustment.
 */
using System;

[Flags]
internal enum DeleteOptions
{
    None = 0,
    SkipNonEmptyFolders = 1
}
