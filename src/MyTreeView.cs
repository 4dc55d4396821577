using System.Windows.Forms;

namespace EvnoMex
{
    /// <summary>
    /// The tree control that TreeInterfacer draws a network file into and searches. Nodes keep the
    /// order in which the tree code adds them.
    /// </summary>
    internal class MyTreeView : TreeView
    {
    }
}
