// Stand-in for the archive server's folder tree: one archive folder with the children loaded
// down to the asked depth.
using System;
using System.Collections.Generic;

namespace RalviRio.Common.Types
{
    [Serializable]
    public class FolderTreeNode
    {
        private readonly List<FolderTreeNode> childFolders = new List<FolderTreeNode>();

        public string Name { get; set; }

        /// <summary>
        /// The path from the archive root, its parts joined by "/"; empty for the root of all archives.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 0 for the root of all archives, 1 for an archive, 2 and more for the folders in it.
        /// </summary>
        public int Level { get; set; }

        public bool HasChildFolders { get; set; }

        public List<FolderTreeNode> ChildFolders
        {
            get { return childFolders; }
        }
    }

    [Serializable]
    public class ServerWorkerInfo
    {
        public MSBinaryString WorkerID { get; set; }

        public string Description { get; set; }

        public string UserName { get; set; }

        public DateTime Started { get; set; }

        public string Status { get; set; }
    }
}
