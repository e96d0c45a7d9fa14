/*
 * Disposable store of user sessions keyed by a binary session id. Lookup and removal return
 * Try-pattern bools. New sessions are built from an OpenID Connect discovery document together
 * with client details.
 */
using System;

internal interface ISessionStore : IDisposable
{
    bool TryGetSession(RalviRio.Core.MSBinaryString sessionId, out IUserSession session);

    IUserSession CreateOpenIDConnectSession(RemoteClientInfo remoteInfo, string username, string clientCulture, string clientUICulture, string userAgent, string machineName, Duende.IdentityModel.Client.DiscoveryDocumentResponse discoveryDocumentResponse, string tokenAudience, string webAppRedirectUrl, bool testSession);

    bool TryRemoveSession(RalviRio.Core.MSBinaryString sessionId);
}
