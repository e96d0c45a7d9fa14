/*
 * Supplies a sequence of tree node descriptions.
 */
using System.Collections.Generic;

internal interface ITreeNodeProvider
{
    IEnumerable<ITreeNodeInfo> NodeInfos { get; }

}
