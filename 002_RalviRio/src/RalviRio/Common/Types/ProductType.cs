/*
 * Two enumerations; Unknown comes first in each, so it is the default value.
 */
namespace RalviRio.Common.Types
{
    public enum ProductType
    {
        Unknown,
        Server,
        WebClient,
        Home,
        ServiceProviderEdition
    }

    public enum RuntimeEnvironment
    {
        Unknown,
        RalviRioService,
        RalviRioClient
    }
}
