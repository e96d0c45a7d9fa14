/*
 * Returns localized strings by name from this assembly's RalviRio.Common.SR resources, looked up
 * for the current UI culture on each property read.
 */
using System.Resources;

namespace RalviRio.Common
{
    internal static class SR
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("RalviRio.Common.SR", typeof(SR).Assembly);

        public static string ExAccessDenied
        {
            get { return resourceManager.GetString("ExAccessDenied"); }
        }

        public static string ServerDoesNotSupportWindowsAuthentication
        {
            get { return resourceManager.GetString("ServerDoesNotSupportWindowsAuthentication"); }
        }
    }
}
