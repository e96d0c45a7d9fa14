/// <summary>
/// Builds authenticated Microsoft Graph requests from a URI, method, accept header and extra
/// name/value headers, and exposes the endpoints, scope and timeout.
/// </summary>
internal interface IGraphAuthentication
{
    IGraphRequest GetAuthenticatedGraphRequest(string requestUri, string method, string acceptHeader, params (string name, string value)[] additionalheaders);

    string AuthorityBaseUrl { get; }

    string GraphApiBaseUrl { get; }

    string GraphApiScope { get; }

    int Timeout { get; }

}
