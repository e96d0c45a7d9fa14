/*
 * Reads and writes named string and integer values under one key of HKEY_CURRENT_USER. Every call
 * opens and closes the key itself, so no state is held between calls.
 */
using Microsoft.Win32;

namespace RalviRio.Core
{
    /// <summary>
    /// The user's settings of the client, kept in the user's registry.
    /// </summary>
    internal sealed class AppSettings
    {
        public const string MainWindowPositionName = "MainWindowPosition";
        public const string MainWindowVertSplitterName = "MainWindowVertSplitter";

        private const string Key = @"SOFTWARE\zaldatix\RalviRio\Settings";

        public static readonly AppSettings Instance = new AppSettings();

        public string Get(string name)
        {
            // OpenSubKey gives null while nothing has been written yet, so reading then returns
            // null instead of failing.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
                return key == null ? null : key.GetValue(name) as string;
        }

        public int Get(string name, int defaultValue)
        {
            // A missing value, or one stored as a type other than a DWORD integer, yields
            // defaultValue.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
                return key != null && key.GetValue(name) is int value ? value : defaultValue;
        }

        public void Set(string name, string value)
        {
            // CreateSubKey opens the key, or creates it on the first write.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                key.SetValue(name, value);
        }

        public void Set(string name, int value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                key.SetValue(name, value, RegistryValueKind.DWord);
        }
    }
}
