/*
 * Disposable HTTP response that exposes status and headers and copies its body into a stream the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

internal interface IHttpResponse : IDisposable
{
    HttpStatusCode StatusCode { get; }

    string StatusDescription { get; }

    Dictionary<string, string> Headers { get; }

    void FillResponseStream(Stream stream);
}
