/*
 * Holds shared constants; here, one environment-variable name.
 */
namespace RalviRio.Core
{
    internal static class MSConstants
    {
        public const string EnvVarWebsiteDeploymentClient = "RALVIRIO_WEBSITE_DEPLOYMENT_CLIENT";
    }
}
