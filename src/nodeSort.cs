using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvnoMex
{
    /// <summary>
    /// Orders tree nodes by their key, the part of the name from its first "|", ignoring case, so
    /// that nodes with equal keys compare 0 (recFindNode's binary search).
    /// </summary>
    internal class nodeSort : Comparer<TreeNode>
    {
        public override int Compare(TreeNode x, TreeNode y)
        {
            return string.Compare(x.Name.Substring(x.Name.IndexOf("|")), y.Name.Substring(y.Name.IndexOf("|")),
                StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
