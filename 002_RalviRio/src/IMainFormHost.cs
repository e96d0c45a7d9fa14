/*
 * Lists what the main window offers its pages. This covers refreshing and selecting folders,
 * opening pages by PageId, running workers and export profiles, tracking server workers, the
 * status bar, search criteria, the internet cache and the export wizards.
 */
using System.Collections.Generic;
using RalviRio.Common.Types;
using RalviRio.Core;

internal interface IMainFormHost
{
    void RefreshFolders();

    void Restart(string fileName, string arguments);

    void RunWorker(AsyncWorker worker, long? profileID);

    void RunTemporaryExportProfile(ExportProfile profile);

    void RegisterRunningServerWorker(MSBinaryString serverWorkerID, long? profileID);

    bool OpenPage(PageId page);

    bool OpenPage(PageId page, object[] overrideArgs);

    bool ExpandAll(PageId page);

    bool IsPageAvailable(PageId page);

    void SetStatusBarText(string text);

    void SelectFolder(string folderpath);

    MessageSearchCriteria SearchResultFolderCriteria { get; set; }

    CacheStore InternetCache { get; }

    IEnumerable<ExportWizard> EnumExportWizards();

    void PostProcessProfileStatusList(ProfileStatus[] profileStatusList);
}
