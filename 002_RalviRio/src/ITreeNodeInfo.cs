/*
 * One tree node for display: its text, image key and wrapped object, with flags for whether it has
 * children and whether they are loaded.
 */
using System.Collections.Generic;

internal interface ITreeNodeInfo
{
    string Text { get; }

    string ImageKey { get; }

    object UnderlyingObject { get; }

    bool HasChildren { get; }

    bool ChildrenLoaded { get; }

    IEnumerable<ITreeNodeInfo> Children { get; }

}
