/*
 * Connection settings for a mail server: host, protocol, credentials, a settable timeout, a debug
 * log switch, certificate checks through both .NET and Rebex hooks, and a mailbox cache.
 */
using System.Net.Security;
using Rebex.Net;

internal interface IConnectionSettings
{
    string Host { get; }

    string Protocol { get; }


    string UserName { get; }

    string Password { get; }


    int Timeout { get; set; }

    bool WriteConnectionDebugLog { get; }


    RemoteCertificateValidationCallback RemoteCertificateValidationCallback { get; }

    ICertificateVerifier CertificateVerifier { get; }

    MailboxCache MailboxCache { get; }

}
