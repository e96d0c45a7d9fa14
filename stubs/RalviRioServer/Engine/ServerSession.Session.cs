// Stand-in for the archive engine: the logged-on user and the licence. The stand-in holds no
// licence and takes none.
using System;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public UserInfo SessionGetUserInfo()
        {
            bool isAdmin = SessionGetUserIsAdmin();
            return new UserInfo { UserName = UserName, FullName = "", IsAdmin = isAdmin, IsCloudArchiveAdmin = false, Rights = isAdmin || host.Product.ProductType == ProductType.Home ? UserRights.All : UserRights.None };
        }

        public LicenseInfo LicenseGetInfo()
        {
            return null;
        }

        public void LicenseSetInfo(string serial, out bool isValid)
        {
            isValid = false;
        }
    }
}
