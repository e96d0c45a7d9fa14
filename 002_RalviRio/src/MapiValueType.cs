/// <summary>
/// Type tags for property values, with NONE as zero and the array tags following the scalar ones.
/// Reordering the members changes their integer values, which matters wherever those values are
/// stored or sent.
/// </summary>
internal enum MapiValueType
{
    NONE,
    MSRC_INT32,
    MSRC_INT64,
    MSRC_SHORT,
    MSRC_DOUBLE,
    MSRC_FLOAT,
    MSRC_STRING,
    MSRC_WSTRING,
    MSRC_BUFFER,
    MSRC_BOOL,
    MSRC_ARCHIVE,
    MSRC_ARRAY_INT32,
    MSRC_ARRAY_INT64,
    MSRC_ARRAY_SHORT,
    MSRC_ARRAY_DOUBLE,
    MSRC_ARRAY_FLOAT,
    MSRC_ARRAY_STRING,
    MSRC_ARRAY_WSTRING,
    MSRC_ARRAY_BUFFER,
    MSRC_ARRAY_BOOL,
    MSRC_ARRAY_ARCHIVE,
}
