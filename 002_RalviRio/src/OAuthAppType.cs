/// <summary>
/// Distinguishes a service-account OAuth app from an installed-app OAuth app.
/// </summary>
internal enum OAuthAppType
{
    OAuthServiceAccount,
    OAuthInstalledApp
}
