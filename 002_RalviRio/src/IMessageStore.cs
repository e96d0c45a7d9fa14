/*
 * Disposable message store: folders come back as a tree, one folder is selected by key, and its
 * messages are enumerated with a progress callback and then read one at a time.
 */
using System;
using System.IO;

public interface IMessageStore : IDisposable
{
    /// <summary>
    /// States which optional features, such as random access or purge, this store supports.
    /// </summary>
    ImportFlags SupportMask { get; }

    bool IsReady { get; }

    FolderTree GetFolders();

    object CreateFolder(object parentKey, string name);

    void SelectFolder(object key);

    bool IsReadOnlyFolder { get; }

    void CreateMessage(Stream stream, DateTime? internalDate);

    int EnumMessages(ProgressCallback callback);

    MailMessage NextMessage();

    void GetMessage(object key, Stream stream);

    void DeleteMessage(object key);

    void SetMessageStoreHint(object key, string storeHint);

    void Purge();

    void CancelAsync();
}
