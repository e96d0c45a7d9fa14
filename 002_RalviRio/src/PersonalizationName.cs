/*
 * Reads and writes the user's display name. On the Home product type it is a global store property
 * that can be read and set; on other types it is read-only and taken from the session's user info.
 */
using System;
using RalviRio.Common.Types;

internal static class PersonalizationName
{
    public static string GetName()
    {
        if (ProductInfo.ProductType == ProductType.Home)
        {
            return ClientSession.Current.StoreGetGlobalProperty("public.personalization.name");
        }
        else
        {
            var userInfo = ClientSession.Current.UserInfo;

            // FullName を優先して返す。
            if (!string.IsNullOrEmpty(userInfo.FullName))
                return userInfo.FullName;

            // A user name starting with "$" is never returned; if there is no full name either,
            // the result is the empty string.
            if (!userInfo.UserName.StartsWith("$", StringComparison.Ordinal))
                return userInfo.UserName;

            return "";
        }
    }

    public static bool CanSetName()
    {
        return ProductInfo.ProductType == ProductType.Home;
    }

    public static bool SetName(string value)
    {
        // Outside Home nothing is stored and false is returned, so callers can tell that the value
        // was ignored.
        if (CanSetName())
        {
            ClientSession.Current.StoreSetGlobalProperty("public.personalization.name", value, null);
            return true;
        }

        return false;
    }
}
