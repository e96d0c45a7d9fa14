/*
 * Holds media type strings; Stream joins octet-stream and JSON in one comma-separated value.
 */
using System.Net.Http;

internal static class ContentTypes
{
    public const string Json = "application/json";
    public const string Stream = "application/octet-stream,application/json";
}
