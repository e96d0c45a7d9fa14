/*
 * A prepared Graph request whose headers, method and URI can be read before GetResponse sends it.
 */
using System.Collections.Generic;

internal interface IGraphRequest
{
    IReadOnlyDictionary<string, string> Headers { get; }

    string Method { get; }

    string RequestUri { get; }

    IHttpResponse GetResponse();
}
