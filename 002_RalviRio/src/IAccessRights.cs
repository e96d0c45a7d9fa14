/// <summary>
/// Describes what the current user may do: system and archive admin roles with their cloud
/// variants, archive access, logon, password change, archiving, exporting and deleting. Within a
/// session it also checks one folder, or one message by group id and message id, at a given access
/// level.
/// </summary>
internal interface IAccessRights
{
    bool IsSysAdmin { get; }

    bool IsArchiveAdmin { get; }

    bool IsCloudArchiveAdmin { get; }

    bool IsCloudSysAdmin { get; }



    bool HasArchiveAccess { get; }

    bool HasFolderAccess(SessionHandle handle, string folder, AccessLevel access, bool checkBlockedAdminPreview);

    bool HasMessageAccess(SessionHandle handle, int gid, long mid, AccessLevel access, bool checkBlockedAdminPreview);

    bool CanLogon { get; }

    bool CanChangePassword { get; }

    bool CanArchiveMessages { get; }

    bool CanModifyArchiveProfiles { get; }

    bool CanExportMessages { get; }

    bool CanModifyExportProfiles { get; }

    bool CanDeleteMessages { get; }

    bool IsUserWithArchiveAccess(string userName);
}
