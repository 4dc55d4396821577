/*
 * Hosts two side-by-side tree views, one per network file, both drawn by a single TreeInterfacer
 * whose view and unit settings apply to both sides. Opening a file replaces that side's parsed
 * file and redraws it, while changing view or units redraws both. Selecting a node searches the
 * other tree for a node with the same Name, falling back to candidates under the counterpart of
 * its parent. A flag stops the resulting programmatic selection from starting a search back. The
 * Link as exception command pairs the two current selections through the interfacer under a
 * numbered tag.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvnoMex
{
    /// <summary>
    /// The main window: file 1 on the left and file 2 on the right, each drawn by one shared
    /// TreeInterfacer. Selecting a node looks for its counterpart in the other tree.
    /// </summary>
    internal class MainForm : Form
    {
        internal readonly MyTreeView[] trees = { new MyTreeView(), new MyTreeView() };
        internal readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        /// <summary>
        /// Index 0 is the left tree and file 1, index 1 the right; files and paths stay null until
        /// a side is opened.
        /// </summary>
        private readonly MIKE11_NWK_file[] files = new MIKE11_NWK_file[2];
        private readonly string[] paths = new string[2];
        private readonly TreeInterfacer interfacer = new TreeInterfacer(Color.Black, Color.Red, Color.Blue, Color.Purple, 1, 0, 0.01, 2, true);
        private readonly ToolStripMenuItem byBranch, byM11, metric, imperial;
        /// <summary>
        /// True while Select changes a selection, so the AfterSelect event it raises does not
        /// search back into the first tree.
        /// </summary>
        private bool selecting;
        private int exceptionCount;

        public MainForm(string[] args)
        {
            Text = "EvnoMex";
            Size = new Size(1000, 700);

            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            foreach (MyTreeView tree in trees)
            {
                tree.Dock = DockStyle.Fill;
                tree.HideSelection = false;
                tree.AfterSelect += Tree_AfterSelect;
                panel.Controls.Add(tree);
            }

            MenuStrip menu = new MenuStrip();
            menu.Items.Add(new ToolStripMenuItem("&File", null,
                new ToolStripMenuItem("Open file &1...", null, (s, e) => OpenFileDialog(0)),
                new ToolStripMenuItem("Open file &2...", null, (s, e) => OpenFileDialog(1)),
                new ToolStripMenuItem("E&xit", null, (s, e) => Close())));
            byBranch = new ToolStripMenuItem("By &branch", null, (s, e) => SetView(true)) { Checked = true };
            byM11 = new ToolStripMenuItem("&MIKE 11 layout", null, (s, e) => SetView(false));
            menu.Items.Add(new ToolStripMenuItem("&View", null, byBranch, byM11));
            metric = new ToolStripMenuItem("&Metric", null, (s, e) => SetMetric(true)) { Checked = true };
            imperial = new ToolStripMenuItem("&Imperial", null, (s, e) => SetMetric(false));
            menu.Items.Add(new ToolStripMenuItem("&Units", null, metric, imperial));
            menu.Items.Add(new ToolStripMenuItem("&Link as exception", null, (s, e) => LinkAsException()));

            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);

            Controls.Add(panel);
            Controls.Add(menu);
            Controls.Add(statusStrip);
            MainMenuStrip = menu;

            // The first argument opens on the left and the second on the right; further arguments
            // are ignored.
            for (int side = 0; side < args.Length && side < 2; side++)
                OpenFile(side, args[side]);
        }

        private void OpenFileDialog(int side)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "MIKE 11 network files (*.nwk11)|*.nwk11|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenFile(side, dialog.FileName);
            }
        }

        /// <summary>Reads the file into a side; a file that cannot be read leaves the side as it was.</summary>
        internal void OpenFile(int side, string path)
        {
            try
            {
                // The side is assigned only after the constructor returns, so on any exception the
                // old file, path and tree stay.
                files[side] = new MIKE11_NWK_file(path);
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                return;
            }
            paths[side] = path;
            Draw(side);
            // Path.GetFileName returns null for a side not yet opened, which adds nothing to the
            // title.
            Text = "EvnoMex - " + Path.GetFileName(paths[0]) + " | " + Path.GetFileName(paths[1]);
        }

        protected virtual void ShowError(string message)
        {
            MessageBox.Show(this, message, "EvnoMex", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Draw(int side)
        {
            // A side without a file keeps its tree as it is.
            if (files[side] == null)
                return;
            // The View menu's checked item picks the layout, so both sides always use the same
            // one.
            if (byBranch.Checked)
                interfacer.viewbyBrTreeDraw(trees[side], files[side]);
            else
                interfacer.viewbyM11TreeDraw(trees[side], files[side]);
        }

        internal void SetView(bool branchView)
        {
            byBranch.Checked = branchView;
            byM11.Checked = !branchView;
            Draw(0);
            Draw(1);
        }

        internal void SetMetric(bool isMetric)
        {
            metric.Checked = isMetric;
            imperial.Checked = !isMetric;
            // The interfacer is switched before redrawing so that both trees show the new units.
            interfacer.setMetric(isMetric);
            Draw(0);
            Draw(1);
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Events raised by Select are skipped; a user selection searches the tree opposite the
            // sender.
            if (!selecting)
                FindCounterpart(sender == trees[0] ? trees[1] : trees[0], e.Node);
        }

        /// <summary>
        /// Selects the node's match in the other tree; without one, the candidates among the
        /// children of its parent's counterpart, the first of them selected.
        /// </summary>
        internal void FindCounterpart(MyTreeView other, TreeNode node)
        {
            TreeNode match = interfacer.FindNode(other, node.Name);
            if (match != null)
            {
                Select(other, match);
                status.Text = "Match: " + match.Text;
                return;
            }
            TreeNode counterpart = node.Parent == null ? null : interfacer.FindNode(other, node.Parent.Name);
            if (counterpart != null)
            {
                // Clearing first drops candidates left from an earlier search, so the count refers
                // to this node only.
                interfacer.clearPotentials();
                interfacer.recFindNode(counterpart, node.Name, false);
                if (interfacer.getPotentials().Count > 0)
                {
                    // The first candidate is selected in the other tree and the candidate count is
                    // reported.
                    Select(other, counterpart.Nodes[interfacer.getPotentials()[0]]);
                    status.Text = "No match for " + node.Text + ": " + interfacer.getPotentials().Count + " candidate(s) under " + counterpart.Text;
                    return;
                }
            }
            // Reached when there is no match and there is no parent, no parent counterpart or no
            // candidate.
            status.Text = "No match for " + node.Text;
        }

        private void Select(MyTreeView tree, TreeNode node)
        {
            selecting = true;
            tree.SelectedNode = node;
            node.EnsureVisible();
            selecting = false;
        }

        /// <summary>Links the two selected nodes so that each, and each of their children, finds the other.</summary>
        internal void LinkAsException()
        {
            if (trees[0].SelectedNode == null || trees[1].SelectedNode == null)
            {
                status.Text = "Select a node in each tree to link them as an exception.";
                return;
            }
            // The pre-increment gives 1 for the first link, matching the number shown in the
            // status text.
            string tag = "(EX:" + ++exceptionCount;
            interfacer.generateException(trees[0].SelectedNode, trees[1].SelectedNode, tag);
            status.Text = "Linked " + trees[0].SelectedNode.Text + " and " + trees[1].SelectedNode.Text + " as exception " + exceptionCount;
        }
    }
}
