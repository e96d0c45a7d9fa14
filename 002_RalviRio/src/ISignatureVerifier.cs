/// <summary>
/// Checks message signatures when the check is active, and exposes a public key hash.
/// </summary>
internal interface ISignatureVerifier
{
    bool GetSignatureCheckIsActive();

    void CheckSignature(MailMessage mailInfo);

    string GetPublicKeyHash();
}
