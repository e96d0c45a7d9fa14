/*
 * A navigation tree node whose children are all given when it is built and copied into its own
 * list, so it never fetches anything later and reports its children as loaded from the start.
 */
using System.Collections.Generic;

namespace RalviRio.Client.MasterTree
{
    /// <summary>
    /// A node of the navigation tree whose children are all given when it is built.
    /// </summary>
    internal sealed class ImageTreeNode : MasterTreeNodeInfo
    {
        private readonly List<ITreeNodeInfo> children;

        /// <summary>
        /// The cast makes this call the IEnumerable overload, not this constructor again.
        /// </summary>
        public ImageTreeNode(string text, string imageKey, object underlyingObject, params ITreeNodeInfo[] children)
            : this(text, imageKey, underlyingObject, (IEnumerable<ITreeNodeInfo>)children)
        {
        }

        public ImageTreeNode(string text, string imageKey, object underlyingObject, IEnumerable<ITreeNodeInfo> children)
            : base(text, imageKey, underlyingObject)
        {
            // Copying means later changes to the caller's collection don't reach the node.
            this.children = new List<ITreeNodeInfo>(children);
        }

        public List<ITreeNodeInfo> Children
        {
            get { return children; }
        }

        public override bool HasChildren
        {
            // An empty list makes the node a leaf; items added later through Children change this
            // answer.
            get { return children.Count > 0; }
        }

        public override bool ChildrenLoaded
        {
            get { return true; }
        }

        protected override IEnumerable<ITreeNodeInfo> GetChildren()
        {
            return children;
        }
    }
}
