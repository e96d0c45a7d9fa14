using System.Collections.Generic;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio.Client.MasterTree
{
    /// <summary>
    /// An archive folder in the navigation tree. Its children are fetched from the server when
    /// they are first asked for, one level at a time, and get the same image.
    /// </summary>
    internal sealed class FolderNode : MasterTreeNodeInfo
    {
        private readonly IServerInterface intf;
        private readonly FolderTreeNode folder;
        private List<ITreeNodeInfo> children;

        public FolderNode(IServerInterface intf, FolderTreeNode folder, string imageKey)
            : base(folder.Name, imageKey, folder)
        {
            this.intf = intf;
            this.folder = folder;
        }

        /// <summary>
        /// Shown instead of the folder name where set.
        /// </summary>
        public string OverrideText { get; set; }

        public override string Text
        {
            get { return OverrideText ?? base.Text; }
        }

        public override bool HasChildren
        {
            get { return folder.HasChildFolders; }
        }

        public override bool ChildrenLoaded
        {
            get { return children != null; }
        }

        protected override IEnumerable<ITreeNodeInfo> GetChildren()
        {
            if (children == null)
            {
                List<ITreeNodeInfo> loaded = new List<ITreeNodeInfo>();
                foreach (FolderTreeNode child in intf.FolderGetChildFolders(folder.FullName, 1, true).ChildFolders)
                {
                    loaded.Add(new FolderNode(intf, child, ImageKey));
                }
                children = loaded;
            }
            return children;
        }
    }
}
