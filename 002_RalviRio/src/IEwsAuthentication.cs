/*
 * Authenticates Exchange Web Services HTTP requests, supplies autodiscover credentials and a
 * mailbox cache prefix, and turns web errors into exceptions.
 */
using System.Net;
using Microsoft.Exchange.WebServices.Data;

internal interface IEwsAuthentication
{
    string MailboxCacheIdentifierPrefix { get; }

    void AuthenticateEwsRequest(HttpWebRequest request);

    ExchangeCredentials GetExchangeAutodiscoverCredentials();

    void ThrowEwsHttpException(WebException ex);
}
