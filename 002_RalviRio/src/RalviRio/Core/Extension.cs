using System.IO;
using System.Reflection;

namespace RalviRio.Core
{
    /// <summary>
    /// Loads the extension assemblies (RalviRio.Extension.*.dll) beside the program.
    /// </summary>
    internal static class Extension
    {
        public static void Initialize()
        {
            foreach (string file in Directory.GetFiles(MSEnv.AppDir ?? ".", "RalviRio.Extension.*.dll"))
                Assembly.LoadFrom(file);
        }
    }
}
