using System.Globalization;
using System.Threading;

namespace RalviRio.Common
{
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
    }
}
