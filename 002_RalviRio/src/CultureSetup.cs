using System.Globalization;
using System.Threading;
using Microsoft.Win32;

internal static class CultureSetup
{
    /// <summary>
    /// Sets the user interface culture of this and every later thread; null or an empty name
    /// keeps the system's.
    /// </summary>
    public static void InitializeCulture(string name)
    {
        if (string.IsNullOrEmpty(name))
            return;
        CultureInfo culture = CultureInfo.GetCultureInfo(name);
        Thread.CurrentThread.CurrentUICulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;
    }

    /// <summary>
    /// The languages the user interface can be shown in, as culture names.
    /// </summary>
    public static string[] LanguageNames
    {
        get { return new[] { "en", "de" }; }
    }

    /// <summary>
    /// The language of the user interface: the current one if it is in LanguageNames, else
    /// "en". Setting it switches the user interface culture.
    /// </summary>
    public static string DefaultUILanguage
    {
        get
        {
            string name = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            return System.Array.IndexOf(LanguageNames, name) >= 0 ? name : "en";
        }
        set { InitializeCulture(value); }
    }

    /// <summary>
    /// Stores the current user interface language as the client's Language setting (see
    /// RegistrySettings).
    /// </summary>
    public static void WriteToRegistry()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\zaldatix\RalviRio\Client"))
        {
            key.SetValue("Language", Thread.CurrentThread.CurrentUICulture.Name);
        }
    }
}
