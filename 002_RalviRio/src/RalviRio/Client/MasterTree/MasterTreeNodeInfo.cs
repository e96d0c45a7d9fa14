using System.Collections.Generic;

namespace RalviRio.Client.MasterTree
{
    /// <summary>
    /// A node of the navigation tree; MSTreeView keeps it in TreeNode.Tag. UnderlyingObject is
    /// what the node stands for: a page type, a PageInfo, a FolderTreeNode, a SearchFolder or null.
    /// </summary>
    internal abstract class MasterTreeNodeInfo : ITreeNodeInfo
    {
        private readonly string text;
        private readonly string imageKey;
        private readonly object underlyingObject;

        protected MasterTreeNodeInfo(string text, string imageKey, object underlyingObject)
        {
            this.text = text;
            this.imageKey = imageKey;
            this.underlyingObject = underlyingObject;
        }

        public virtual string Text
        {
            get { return text; }
        }

        public string ImageKey
        {
            get { return imageKey; }
        }

        public object UnderlyingObject
        {
            get { return underlyingObject; }
        }

        public abstract bool HasChildren { get; }

        public abstract bool ChildrenLoaded { get; }

        IEnumerable<ITreeNodeInfo> ITreeNodeInfo.Children
        {
            get { return GetChildren(); }
        }

        protected abstract IEnumerable<ITreeNodeInfo> GetChildren();
    }
}
