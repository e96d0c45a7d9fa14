/*
 * Validates IMAP credentials, logs a Rebex Imap client in, and supplies a cache prefix.
 */
using Rebex.Net;

internal interface IImapAuthentication
{
    void Validate();

    void Login(Imap imap);

    string RalviRioCachePrefix();
}
