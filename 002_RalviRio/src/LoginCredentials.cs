/*
 * Reads and writes the client's saved login user name and password through an Enterprise-kind
 * CredentialStore, creating a new store object on each call.
 */
using System;
using Microsoft.Win32;

internal static class LoginCredentials
{
	private const string RKUserSettings = @"SOFTWARE\zaldatix\RalviRio\Login";

	//------------------------------------------------------------------------------------------
	private static void MoveLegacyInformation()
	{
		using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(RKUserSettings, true))
		{
			if (rk != null)
			{
				CredentialStore settings = new CredentialStore(CredentialStore.CredentialStoreKind.Enterprise);

				string userName = PathNormalizer.Normalize(rk.GetValue("User Name", null) as string);
				string password = PasswordProtector.DecryptPassword(rk.GetValue("Password", null) as string);

				if (!string.IsNullOrEmpty(userName)) { settings[CredentialStore.ClientLoginUsernameKey, true] = userName; }
				if (!string.IsNullOrEmpty(password)) { settings[CredentialStore.ClientLoginPasswordKey, true] = password; }
				rk.DeleteValue("Authentication", false);
				rk.DeleteValue("User Name", false);
				rk.DeleteValue("Password", false);
			}
		}
	}

	//------------------------------------------------------------------------------------------
	public static void Read(out string userName, out string password)
	{
		CredentialStore settings = new CredentialStore(CredentialStore.CredentialStoreKind.Enterprise);

		// The user name passes through PathNormalizer, while the password is returned as stored.
		userName = PathNormalizer.Normalize(settings[CredentialStore.ClientLoginUsernameKey, true]);
		password = settings[CredentialStore.ClientLoginPasswordKey, true];
	}

	//------------------------------------------------------------------------------------------
	public static void Write(string userName, string password)
	{
		CredentialStore settings = new CredentialStore(CredentialStore.CredentialStoreKind.Enterprise);

		// Each write also clears the authentication entry, and a null password overwrites any
		// saved one, which is how ClientStartup drops the password when it is not to be
		// remembered.
		settings[CredentialStore.ClientLoginAuthenticationKey, true] = null;
		settings[CredentialStore.ClientLoginUsernameKey, true] = userName;
		settings[CredentialStore.ClientLoginPasswordKey, true] = password;
	}
}
