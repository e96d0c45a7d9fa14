// Stand-in for the archive server's interface: the logged-on user and the licence.
using RalviRio.Common.Types;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        UserInfo SessionGetUserInfo();

        /// <summary>
        /// The archive's licence, or null where it has no valid one.
        /// </summary>
        LicenseInfo LicenseGetInfo();

        /// <summary>
        /// Installs the licence with that serial number where it is valid.
        /// </summary>
        void LicenseSetInfo(string serial, out bool isValid);
    }
}
