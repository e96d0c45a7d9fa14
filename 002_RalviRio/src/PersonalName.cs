/*
 * Resolves the name to show for the user: on the Home product it reads a stored global property,
 * which only SetName writes, and SetName writes nothing elsewhere. On other products FullName
 * wins, then UserName unless it begins with "$", so "$svc" with no full name gives an empty
 * string.
 */
using System;
using RalviRio;
using RalviRio.Client;
using RalviRio.Common.Types;

static class PersonalName
{
    public static string GetName()
    {
        if (AppEnvironment.ProductType == ProductType.Home) {
            return ServerContext.Current.StoreGetGlobalProperty("public.personalization.name");
        }

        UserInfo userInfo = ServerContext.Current.UserInfo;

        if (!string.IsNullOrEmpty(userInfo.FullName)) {
            return userInfo.FullName;
        }

        if (!userInfo.UserName.StartsWith("$", StringComparison.Ordinal)) {
            return userInfo.UserName;
        }

        return "";
    }

    public static bool CanSetName()
    {
        return (AppEnvironment.ProductType == ProductType.Home);
    }

    public static bool SetName(string value)
    {
        if (CanSetName()) {
            ServerContext.Current.StoreSetGlobalProperty("public.personalization.name", value, null);
            return true;
        }

        return false;
    }
}
