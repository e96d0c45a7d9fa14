using System;
using System.Windows.Forms;
using RalviRio.Common;
using RalviRio.Common.Progress;
using RalviRio.Core;

namespace RalviRio.Client
{
    /// <summary>
    /// Operations on archived folders and messages that the main window and its pages share.
    /// </summary>
    internal sealed class MessageOperations
    {
        public enum FolderDeleteResult
        {
            Succeeded,
            Cancelled,
            Failed
        }

        private readonly IWin32Window owner;
        private readonly CacheStore cache;

        public MessageOperations(IWin32Window owner, CacheStore cache)
        {
            this.owner = owner;
            this.cache = cache;
        }

        /// <summary>
        /// Deletes the folders with their subfolders and messages once the user has confirmed it;
        /// an error is shown and ends as Failed.
        /// </summary>
        public FolderDeleteResult DeleteFolders(string[] fullNames)
        {
            string names = string.Join(", ", Array.ConvertAll(fullNames, name => "'" + string.Join("/", PathHelper.ToPath(name)) + "'"));
            if (!ConfirmationBox.ConfirmYesNo(owner, "Delete " + names + " with all subfolders and messages?"))
                return FolderDeleteResult.Cancelled;
            try
            {
                TerminalSimpleProgressDialog.Run(owner, "Deleting " + names, false, terminalID =>
                {
                    foreach (string fullName in fullNames)
                        ClientSession.Current.Intf.FolderDelete(terminalID, fullName);
                    return null;
                });
                return FolderDeleteResult.Succeeded;
            }
            catch (Exception ex)
            {
                ConfirmationBox.Exception(owner, ex);
                return FolderDeleteResult.Failed;
            }
        }
    }
}
