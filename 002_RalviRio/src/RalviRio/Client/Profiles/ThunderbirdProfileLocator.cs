using System;
using System.Collections.Generic;
using System.IO;

namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// The Thunderbird profiles of the user: those listed in profiles.ini of the user's
    /// Thunderbird directory (in the application data folder).
    /// </summary>
    internal static class ThunderbirdProfileLocator
    {
        /// <summary>
        /// Each profile's directory by its name; null where there is no profiles.ini.
        /// </summary>
        public static Dictionary<string, string> GetThunderbirdProfiles()
        {
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Thunderbird");
            string iniFile = Path.Combine(directory, "profiles.ini");
            if (!File.Exists(iniFile))
            {
                return null;
            }
            Dictionary<string, string> profiles = new Dictionary<string, string>();
            Dictionary<string, string> section = new Dictionary<string, string>();
            List<string> lines = new List<string>(File.ReadAllLines(iniFile));
            lines.Add("[");
            foreach (string line in lines)
            {
                if (line.StartsWith("["))
                {
                    string name, path, isRelative;
                    if (section.TryGetValue("Name", out name) && section.TryGetValue("Path", out path))
                    {
                        path = path.Replace('/', Path.DirectorySeparatorChar);
                        profiles[name] = section.TryGetValue("IsRelative", out isRelative) && isRelative == "1" ? Path.Combine(directory, path) : path;
                    }
                    section.Clear();
                }
                else if (line.Contains("="))
                {
                    section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return profiles;
        }

        /// <summary>
        /// The directory of the profile of that name, or the text itself, a profile directory.
        /// </summary>
        public static string GetProfileDirectory(string profile)
        {
            Dictionary<string, string> profiles = GetThunderbirdProfiles();
            string directory;
            if (profiles != null && profile != null && profiles.TryGetValue(profile, out directory))
            {
                return directory;
            }
            if (profile == null || !Directory.Exists(profile))
            {
                throw new UserErrorException("There is no Thunderbird profile '" + profile + "'.");
            }
            return profile;
        }
    }
}
