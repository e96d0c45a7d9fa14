using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using RalviRio.Client.Profiles;
using RalviRio.Common;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

/// <summary>
/// The runs of the connectors whose mail is in files: e-mail files (one message in each .eml
/// file, also in a ZIP file) and Thunderbird's mbox files (the messages one after another, each
/// after a "From " line). Messages go to and come from the server through its message calls.
/// What is archived goes into the owner's archive (named after the user, in lower case), in
/// folders named after the source.
/// </summary>
internal static class MailFiles
{
    private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

    /// <summary>
    /// Archives the .eml files of the profile's directory (setting "Folder") into a folder named
    /// after it, those of its subdirectories into subfolders.
    /// </summary>
    public static void ImportEmailFiles(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        string directory = Path.GetFullPath(RequireSetting(profile, "Folder")).TrimEnd(Path.DirectorySeparatorChar);
        ImportEmlDirectory(profile.Context.Session.Intf, directory, ArchiveRoot(profile) + "/" + PathHelper.EncodePart(Path.GetFileName(directory)), result, cancelled);
    }

    private static void ImportEmlDirectory(IServerInterface intf, string directory, string folder, WorkerResultInfo result, Func<bool> cancelled)
    {
        CreateFolder(intf, folder);
        foreach (string file in Directory.GetFiles(directory, "*.eml"))
        {
            if (cancelled())
            {
                return;
            }
            intf.MessageStoreContent(folder, File.ReadAllBytes(file));
            result.MessageCount++;
        }
        foreach (string subdirectory in Directory.GetDirectories(directory))
        {
            ImportEmlDirectory(intf, subdirectory, folder + "/" + PathHelper.EncodePart(Path.GetFileName(subdirectory)), result, cancelled);
        }
    }

    /// <summary>
    /// Archives the .eml files of the profile's ZIP file (setting "ZipFile") into a folder named
    /// after it, those in its directories into subfolders.
    /// </summary>
    public static void ImportZipFile(ArchiveProfile profile, WorkerResultInfo result, Func<bool> cancelled)
    {
        IServerInterface intf = profile.Context.Session.Intf;
        string file = RequireSetting(profile, "ZipFile");
        string root = ArchiveRoot(profile) + "/" + PathHelper.EncodePart(Path.GetFileNameWithoutExtension(file));
        CreateFolder(intf, root);
        HashSet<string> folders = new HashSet<string> { root };
        using (ZipArchive zip = ZipFile.OpenRead(file))
        {
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                if (cancelled())
                {
                    return;
                }
                string folder = root;
                string[] parts = entry.FullName.Split('/');
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    folder += "/" + PathHelper.EncodePart(parts[i]);
                    if (folders.Add(folder))
                    {
                        CreateFolder(intf, folder);
                    }
                }
                if (entry.FullName.EndsWith(".eml", StringComparison.OrdinalIgnoreCase))
                {
                    using (Stream stream = entry.Open())
                    using (MemoryStream content = new MemoryStream())
                    {
                        stream.CopyTo(content);
                        intf.MessageStoreContent(folder, content.ToArray());
                    }
                    result.MessageCount++;
                }
            }
        }
    }

    /// <summary>
    /// Archives the mail folders of a Thunderbird profile directory (the accounts under Mail and
    /// ImapMail), each mail folder into an archive folder of the same name; a folder's subfolders
    /// are in its ".sbd" directory.
    /// </summary>
    public static void ImportThunderbirdProfile(ArchiveProfile profile, string profileDirectory, WorkerResultInfo result, Func<bool> cancelled)
    {
        foreach (string mailDirectory in new[] { "Mail", "ImapMail" })
        {
            string path = Path.Combine(profileDirectory, mailDirectory);
            if (Directory.Exists(path))
            {
                foreach (string account in Directory.GetDirectories(path))
                {
                    ImportMboxDirectory(profile.Context.Session.Intf, account, ArchiveRoot(profile), result, cancelled);
                }
            }
        }
    }

    private static void ImportMboxDirectory(IServerInterface intf, string directory, string parentFolder, WorkerResultInfo result, Func<bool> cancelled)
    {
        foreach (string file in Directory.GetFiles(directory))
        {
            // Index (.msf) and other files of the profile are no mbox files; a folder's name may hold a dot.
            if (!IsMbox(file))
            {
                continue;
            }
            string folder = parentFolder + "/" + PathHelper.EncodePart(Path.GetFileName(file));
            CreateFolder(intf, folder);
            foreach (byte[] message in ReadMbox(file))
            {
                if (cancelled())
                {
                    return;
                }
                intf.MessageStoreContent(folder, message);
                result.MessageCount++;
            }
        }
        foreach (string subdirectory in Directory.GetDirectories(directory, "*.sbd"))
        {
            string folder = parentFolder + "/" + PathHelper.EncodePart(Path.GetFileNameWithoutExtension(subdirectory));
            CreateFolder(intf, folder);
            ImportMboxDirectory(intf, subdirectory, folder, result, cancelled);
        }
    }

    private static bool IsMbox(string file)
    {
        byte[] start = new byte[5];
        using (FileStream stream = File.OpenRead(file))
        {
            return stream.Read(start, 0, 5) == 5 && Latin1.GetString(start) == "From ";
        }
    }

    /// <summary>
    /// The messages of an mbox file: a message begins after each line that begins with "From "
    /// and ends before the empty line ahead of the next one; a line of the message that began
    /// with "From " is kept with a ">" in front, which is taken away.
    /// </summary>
    public static List<byte[]> ReadMbox(string file)
    {
        List<byte[]> messages = new List<byte[]>();
        foreach (string part in Regex.Split(Latin1.GetString(File.ReadAllBytes(file)), "^From .*\n", RegexOptions.Multiline))
        {
            if (part.Trim().Length > 0)
            {
                string message = Regex.Replace(Regex.Replace(part, "\r?\n\\z", ""), "^>(>*From )", "$1", RegexOptions.Multiline);
                messages.Add(Latin1.GetBytes(message));
            }
        }
        return messages;
    }

    /// <summary>
    /// Writes each message of the archive folder as an .eml file in the directory, those of its
    /// subfolders in subdirectories.
    /// </summary>
    public static void ExportFolder(IServerInterface intf, string folder, string directory, WorkerResultInfo result, Func<bool> cancelled)
    {
        WriteMessages(intf, intf.MessageList(folder), directory, result, cancelled);
        foreach (FolderTreeNode child in intf.FolderGetChildFolders(folder, 1, false).ChildFolders)
        {
            ExportFolder(intf, child.FullName, Path.Combine(directory, child.Name), result, cancelled);
        }
    }

    /// <summary>
    /// Writes each message as an .eml file, named after its ID, in the directory.
    /// </summary>
    public static void WriteMessages(IServerInterface intf, MessageInfo[] messages, string directory, WorkerResultInfo result, Func<bool> cancelled)
    {
        Directory.CreateDirectory(directory);
        foreach (MessageInfo message in messages)
        {
            if (cancelled())
            {
                return;
            }
            File.WriteAllBytes(Path.Combine(directory, message.MessageID + ".eml"), intf.MessageGetContent(message.MessageStore, message.MessageID));
            result.MessageCount++;
        }
    }

    /// <summary>
    /// Writes the archive folder as an mbox file named after it in the directory (an account of a
    /// Thunderbird profile), those of its subfolders in its ".sbd" directory.
    /// </summary>
    public static void ExportMboxFolder(IServerInterface intf, string folder, string directory, WorkerResultInfo result, Func<bool> cancelled)
    {
        string file = Path.Combine(directory, PathHelper.DecodePart(folder.Substring(folder.LastIndexOf('/') + 1)));
        WriteMbox(intf, intf.MessageList(folder), file, result, cancelled);
        foreach (FolderTreeNode child in intf.FolderGetChildFolders(folder, 1, false).ChildFolders)
        {
            ExportMboxFolder(intf, child.FullName, file + ".sbd", result, cancelled);
        }
    }

    /// <summary>
    /// Adds the messages to the mbox file as ReadMbox reads them: each after a "From " line,
    /// its lines that begin with "From " (after any ">") with a ">" in front, and an empty line
    /// after it.
    /// </summary>
    public static void WriteMbox(IServerInterface intf, MessageInfo[] messages, string file, WorkerResultInfo result, Func<bool> cancelled)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (FileStream stream = new FileStream(file, FileMode.Append))
        {
            foreach (MessageInfo message in messages)
            {
                if (cancelled())
                {
                    return;
                }
                string content = Regex.Replace(Latin1.GetString(intf.MessageGetContent(message.MessageStore, message.MessageID)), "^>*From ", ">$0", RegexOptions.Multiline);
                byte[] entry = Latin1.GetBytes("From - " + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture) + "\r\n" + content + "\r\n");
                stream.Write(entry, 0, entry.Length);
                result.MessageCount++;
            }
        }
    }

    /// <summary>
    /// The settings of a file connector's profile: the directory or file that it reads or writes
    /// and, for an export/backup profile whose export names no folder, its archive folder.
    /// </summary>
    public static string[] SettingNames(ArchiveProfile profile, string target)
    {
        ExportProfile export = profile as ExportProfile;
        return export != null && export.OverrideScope == null ? new[] { "ArchiveFolder", target } : new[] { target };
    }

    /// <summary>
    /// The archive folder that an export/backup profile writes: the one its export names, else
    /// its setting "ArchiveFolder", else the owner's archive.
    /// </summary>
    public static string ExportedFolder(ArchiveProfile profile)
    {
        ExportScope scope = ((ExportProfile)profile).OverrideScope;
        string folder;
        profile.Settings.TryGetValue("ArchiveFolder", out folder);
        return scope != null ? scope.Name : PathNormalizer.Normalize(folder) ?? ArchiveRoot(profile);
    }

    /// <summary>
    /// The archive of the profile's owner.
    /// </summary>
    public static string ArchiveRoot(ArchiveProfile profile)
    {
        return PathHelper.EncodePart((profile.Owner ?? profile.Context.Session.UserName).ToLowerInvariant());
    }

    public static string RequireSetting(ArchiveProfile profile, string name)
    {
        string value;
        profile.Settings.TryGetValue(name, out value);
        if (PathNormalizer.Normalize(value) == null)
        {
            throw new UserErrorException("The profile '" + profile.Name + "' has no setting '" + name + "'.");
        }
        return value;
    }

    private static void CreateFolder(IServerInterface intf, string folder)
    {
        if (!intf.FolderExists(folder))
        {
            intf.FolderCreate(folder);
        }
    }
}
