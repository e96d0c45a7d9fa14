/*
 * Flags a page states about how it is hosted; they combine bitwise.
 */
using System;

[Flags]
internal enum PageOptions
{
    None = 0,
    Recyclable = 1,
    NoBorder = 2,
    HostOptional = 4
}
