/*
 * Classifies a JSON value as a string, number, object, array or boolean.
 */
using System;

internal enum JsonValueKind
{
    String,
    Number,
    Object,
    Array,
    Boolean
}
