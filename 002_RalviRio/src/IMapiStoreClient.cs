/*
 * MAPI client whose members cover initializing and uninitializing, logging on to a profile or PST
 * file, selecting a message store and folder by entry ID, enumerating messages and fetching them
 * in batches, and reading a message's MIME stream or transport headers. It also converts between
 * EML and MSG files, creates folders, and creates or deletes messages.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IMapiStoreClient
{
    void ConvertEmlToMsg(string FileNameEML, string FileNameMSG, int Flags);

    void ConvertMsgToEml(string FileNameMSG, string FileNameEML, int Flags);

    string CreateFolder(string DisplayName, bool Select);

    string CreateMessage(Stream MimeStream, DateTime DateTimeFields, int Flags);

    void DeleteMessage(string EntryID);

    int EnumMessages();

    List<string> GetMsgStoreErrors();

    List<MsgStore> GetMsgStores();

    List<MapiFolder> GetSubfolders();

    string GetTransportMessageHeaders(string EntryID);

    void Initialize();

    void Logon(string ProfileOrPSTFileName, string PSTPassword, bool Interactive);

    List<MailItem> NextMessages(int Count);

    Stream GetMessageMimeStream(string EntryID, int Flags, out bool IsPlainText);

    void SelectFolder(string EntryID);

    void SelectMsgStore(string EntryID);

    void Uninitialize();
}
