/*
 * Gives the name to show for the signed-in user and allows changing it only for the Home product
 * type, where it is kept as a global store property.
 */
using System;

using RalviRio.Common.Types;

//--------------------------------------------------------------------------------------
internal static class UserDisplayName
{
	//----------------------------------------------------------------------------------
	public static string GetName()
	{
		if (ClientEnvironment.ProductType == ProductType.Home)
		{
			return ClientSession.Current.StoreGetGlobalProperty("public.personalization.name");
		}
		else
		{
			UserInfo userInfo = ClientSession.Current.UserInfo;
			// Other product types use the full name, else the user name unless it starts with "$",
			// in which case the result is empty.
			if (!string.IsNullOrEmpty(userInfo.FullName))
			{
				return userInfo.FullName;
			}
			else if (!userInfo.UserName.StartsWith("$", StringComparison.Ordinal))
			{
				return userInfo.UserName;
			}
			else
			{
				return string.Empty;
			}
		}
	}

	//----------------------------------------------------------------------------------
	public static bool CanSetName()
	{
		return ClientEnvironment.ProductType == ProductType.Home;
	}

	//----------------------------------------------------------------------------------
	public static bool SetName(string value)
	{
		if (CanSetName())
		{
			ClientSession.Current.StoreSetGlobalProperty("public.personalization.name", value, null);
			return true;
		}
		else
		{
			return false;
		}
	}
}
