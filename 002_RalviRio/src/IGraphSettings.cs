/*
 * Connection settings for Microsoft Graph, adding a stored credential, an environment,
 * authentication and the target mailbox.
 */
using System;

internal interface IGraphSettings : IConnectionSettings
{
    long? CredentialId { get; }

    CredentialInfo Credential { get; }

    EnvironmentInfo Environment { get; }

    IGraphAuthentication GraphAuthentication { get; }

    string Mailbox { get; }

}
