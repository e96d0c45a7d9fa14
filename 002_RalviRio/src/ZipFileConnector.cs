/*
 * Links archive profiles to a ZIP file named by its single "ZipFile" setting, and imports from
 * that file.
 */
using System;
using RalviRio.Common.Types;

internal sealed class ZipFileConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "ZipFile"; }
    }

    public override string GetDisplayName()
    {
        return "ZIP File";
    }

    public override string GetImageKey()
    {
        return "ZipFile";
    }

    public override string[] GetSettingNames(ArchiveProfile profile)
    {
        return new[] { "ZipFile" };
    }

    /// <summary>
    /// Archives the .eml files of the ZIP file ("ZipFile").
    /// </summary>
    public override void Run(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        // Only import profiles (type 'I') are handled here; every other type goes to the base
        // class.
        if (profile.Type != 'I')
        {
            base.Run(profile, result, cancelled);
            return;
        }
        MailFiles.ImportZipFile(profile, result, cancelled);
    }
}
