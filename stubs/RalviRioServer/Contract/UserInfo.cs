// Stand-in for the archive server's user description, sent to the client after logon.
using System;

namespace RalviRio.Common.Types
{
    [Flags]
    public enum UserRights
    {
        None = 0,
        Import = 1,
        ModifyImportProfiles = 2,
        Export = 4,
        ModifyExportProfiles = 8,
        Delete = 16,
        All = Import | ModifyImportProfiles | Export | ModifyExportProfiles | Delete
    }

    [Serializable]
    public class UserInfo
    {
        public string UserName { get; set; }

        public string FullName { get; set; }

        public bool IsAdmin { get; set; }

        public bool IsCloudArchiveAdmin { get; set; }

        public UserRights Rights { get; set; }

        public bool IsAdminOrHasRights(UserRights rights)
        {
            return IsAdmin || (Rights & rights) == rights;
        }
    }

    /// <summary>
    /// The archive's licence, as the server has it.
    /// </summary>
    [Serializable]
    public class LicenseInfo
    {
        public string LicenseID { get; set; }

        public string CustomerName { get; set; }

        public bool EffectiveIsLimitedTrial { get; set; }
    }
}
