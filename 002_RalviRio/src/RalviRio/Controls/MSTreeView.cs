using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Tree view filled from ITreeNodeInfo nodes. Each TreeNode carries its node info in Tag;
    /// children that are not loaded yet are fetched when their parent is first expanded or
    /// searched through. A node's path is the list of node texts from the root down.
    /// </summary>
    internal class MSTreeView : TreeView
    {
        /// <summary>
        /// Tag of the stand-in child under a node whose children are not loaded yet.
        /// </summary>
        private static readonly object LazyChildrenMarker = new object();

        internal sealed class TreeNodeActivateEventArgs : EventArgs
        {
            public TreeNodeActivateEventArgs(TreeNode node)
            {
                Node = node;
            }

            public TreeNode Node { get; }
        }

        /// <summary>
        /// Raised when the user selects a node with the mouse or the keyboard; selecting a node
        /// from code does not raise it.
        /// </summary>
        public event EventHandler<TreeNodeActivateEventArgs> NodeActivate;

        /// <summary>
        /// Replaces all nodes of the tree with the given nodes.
        /// </summary>
        public void Load(IEnumerable<ITreeNodeInfo> nodeInfos)
        {
            BeginUpdate();
            try
            {
                Nodes.Clear();
                AddNodes(Nodes, nodeInfos);
            }
            finally
            {
                EndUpdate();
            }
        }

        private static void AddNodes(TreeNodeCollection nodes, IEnumerable<ITreeNodeInfo> nodeInfos)
        {
            foreach (ITreeNodeInfo nodeInfo in nodeInfos)
            {
                TreeNode node = new TreeNode(nodeInfo.Text);
                node.ImageKey = nodeInfo.ImageKey;
                node.SelectedImageKey = nodeInfo.ImageKey;
                node.Tag = nodeInfo;
                if (nodeInfo.HasChildren)
                {
                    if (nodeInfo.ChildrenLoaded)
                    {
                        AddNodes(node.Nodes, nodeInfo.Children);
                    }
                    else
                    {
                        TreeNode marker = new TreeNode();
                        marker.Tag = LazyChildrenMarker;
                        node.Nodes.Add(marker);
                    }
                }
                nodes.Add(node);
            }
        }

        private static void EnsureChildrenLoaded(TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag == LazyChildrenMarker)
            {
                node.Nodes.Clear();
                AddNodes(node.Nodes, ((ITreeNodeInfo)node.Tag).Children);
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            EnsureChildrenLoaded(e.Node);
            base.OnBeforeExpand(e);
        }

        /// <summary>
        /// Set while an arrow, Home, End or page key is handled: Mono reports a node chosen with
        /// them as TreeViewAction.Unknown.
        /// </summary>
        private bool _handlingKey;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _handlingKey = e.KeyCode >= Keys.PageUp && e.KeyCode <= Keys.Down;
            try
            {
                base.OnKeyDown(e);
            }
            finally
            {
                _handlingKey = false;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard || _handlingKey)
            {
                NodeActivate?.Invoke(this, new TreeNodeActivateEventArgs(e.Node));
            }
        }

        /// <summary>
        /// Returns the node whose path equals the given texts, loading children on the way, or null.
        /// </summary>
        public TreeNode FindNodeByPath(string[] path)
        {
            TreeNodeCollection nodes = Nodes;
            TreeNode found = null;
            foreach (string text in path)
            {
                found = null;
                foreach (TreeNode node in nodes)
                {
                    if (node.Tag != LazyChildrenMarker && node.Text == text)
                    {
                        found = node;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                EnsureChildrenLoaded(found);
                nodes = found.Nodes;
            }
            return found;
        }

        /// <summary>
        /// The texts of the node and its parents, from the root down.
        /// </summary>
        public static string[] GetNodePath(TreeNode node)
        {
            List<string> path = new List<string>();
            for (TreeNode current = node; current != null; current = current.Parent)
            {
                path.Add(current.Text);
            }
            path.Reverse();
            return path.ToArray();
        }

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        private static extern int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList);

        /// <summary>
        /// Gives the navigation tree the Explorer look (Windows theme "explorer").
        /// </summary>
        public void SetMasterTreeStyle()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetWindowTheme(Handle, "explorer", null);
            }
            else
            {
                Console.Error.WriteLine("Note: the Explorer style of the navigation tree is not available on this system.");
            }
        }
    }
}
