/*
 * Tells whether SMTP needs authentication and logs a Rebex Smtp client in.
 */
using Rebex.Net;

internal interface ISmtpAuthentication
{
    bool AuthenticationRequired();

    void Login(Smtp smtp);
}
