/*
 * Drives MainForm through a subclass that collects error messages instead of showing them. Each
 * test works on its own shown form with river.nwk11 on side 0 and river_edited.nwk11 on side 1.
 * The tests check the window title and the trees after start-up, the redraw after a view or unit
 * change, and that a bad file leaves its side as it was. They also check how selecting a node in
 * one tree selects a match or candidate in the other, and how a manual link between two nodes
 * carries over to their children.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static EvnoMex.Tests.TreeSearch;

namespace EvnoMex.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so every test gets a
    /// fresh form and a selection left by one test cannot reach another.
    /// </summary>
    public class MainFormTests : System.IDisposable
    {
        /// <summary>The main window, with the errors it would show in a message box kept instead.</summary>
        class TestForm : MainForm
        {
            /// <summary>
            /// Messages are kept in the order they were raised, so tests can count them and read
            /// the first with Assert.Single.
            /// </summary>
            public readonly List<string> Errors = new List<string>();

            public TestForm(params string[] args) : base(args)
            {
            }

            /// <summary>
            /// With the dialog replaced, a failing open only adds a message here and the test goes
            /// on to inspect the form.
            /// </summary>
            protected override void ShowError(string message)
            {
                Errors.Add(message);
            }
        }

        /// <summary>
        /// The paths are relative, so river.nwk11 and river_edited.nwk11 must be in the test run's
        /// working directory.
        /// </summary>
        private readonly TestForm form = new TestForm("river.nwk11", "river_edited.nwk11");

        // A tree raises AfterSelect only once its window exists.
        public MainFormTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>The structure on RIVER whose "Label: " child reads label, in one of the trees.</summary>
        private TreeNode Structure(int side, string label)
        {
            // Find searches both sides' whole trees depth first, and the structure is the parent
            // of its label node; an unknown label makes Find return null and this line throw
            // NullReferenceException.
            return Find(form.trees[side].Nodes, "Label: " + label).Parent;
        }

        [Fact]
        public void StartOpensTheTwoFilesNamedOnTheCommandLine()
        {
            // The title names both files, side 0 first, joined by " | ".
            Assert.Equal("EvnoMex - river.nwk11 | river_edited.nwk11", form.Text);
            foreach (MyTreeView tree in form.trees)
                Assert.Equal("RIVER (1000 / 6000)", tree.Nodes[0].Nodes[0].Text);
        }

        [Fact]
        public void ViewAndUnitsRedrawBothTrees()
        {
            // The other view puts these four headings at the root of both trees, with Network
            // first.
            form.SetView(false);
            foreach (MyTreeView tree in form.trees)
                Assert.Equal(new[] { "Network:", "Structures:", "Runoff/Grounwater Links:", "Grid Points:" },
                    new[] { tree.Nodes[0].Text, tree.Nodes[1].Text, tree.Nodes[2].Text, tree.Nodes[3].Text });

            form.SetView(true);
            // Switching to feet redraws both trees: 1000 m / 0.3048 = 3280.83989..., shown to four
            // decimals as 3280.8399, and 6000 m gives 19685.0394.
            form.SetMetric(false);
            foreach (MyTreeView tree in form.trees)
            {
                TreeNode river = tree.Nodes[0].Nodes[0];
                // A genuine 9 among the decimals does not cut the rounding.
                Assert.Equal("RIVER (3280.8399 / 19685.0394)", river.Text);
                Assert.Contains("MIKESHE Links: (1)", Texts(river));
                Assert.Contains("Grid Points: (1)", Texts(river));
                // RIVER must still be drawn as a branch found in the file, not under a Missing
                // Entry heading, after the redraw.
                Assert.Null(Find(tree.Nodes, "RIVER (Missing Entry)"));
            }
        }

        [Fact]
        public void AFileThatCannotBeReadLeavesItsSideAsItWas()
        {
            TreeNode before = form.trees[0].Nodes[0];
            string notNetwork = Path.GetTempFileName();
            // A text file that parses but holds no network section.
            File.WriteAllText(notNetwork, "Title = 'Water levels'\n");
            form.OpenFile(0, notNetwork);
            // Assert.Single also proves this first failure raised exactly one message.
            Assert.Contains("not a MIKE 11 network file", Assert.Single(form.Errors));
            form.OpenFile(0, "no such file.nwk11");
            Assert.Equal(2, form.Errors.Count);
            // Same root node object as before the two failed opens, so the tree was neither
            // cleared nor redrawn.
            Assert.Same(before, form.trees[0].Nodes[0]);
            Assert.Equal("EvnoMex - river.nwk11 | river_edited.nwk11", form.Text);
        }

        [Fact]
        public void SelectingAStructureMovedWithinTheToleranceSelectsItInTheOtherTree()
        {
            // Setting SelectedNode raises AfterSelect, which starts the search in the other tree.
            form.trees[0].SelectedNode = Structure(0, "W1");
            Assert.Same(Structure(1, "W1"), form.trees[1].SelectedNode);
            // W1 stands at 1800.4 in the edited file and is still taken as the match.
            Assert.Equal("RIVER, 1800.4", form.trees[1].SelectedNode.Text);
            // Selecting it there does not search back.
            Assert.Equal("Match: RIVER, 1800.4", form.status.Text);
        }

        [Fact]
        public void WithoutAMatchTheItemsOnTheSameBranchAreCandidates()
        {
            // C1 has no match in the edited file; C1A on the same branch is the one candidate and
            // gets selected.
            form.trees[0].SelectedNode = Structure(0, "C1");
            Assert.Same(Structure(1, "C1A"), form.trees[1].SelectedNode);
            Assert.Contains("1 candidate", form.status.Text);

            // A gate moved by more than the tolerance has no match and, as a control structure,
            // no candidates.
            form.trees[0].SelectedNode = Structure(0, "GATE1");
            Assert.Equal("No match for RIVER, 3000", form.status.Text);
        }

        [Fact]
        public void LinkedItemsAndTheirChildrenFindEachOther()
        {
            form.trees[0].SelectedNode = null;
            form.trees[1].SelectedNode = null;
            // With nothing selected in either tree the link is refused and the status asks for a
            // selection.
            form.LinkAsException();
            Assert.StartsWith("Select a node in each tree", form.status.Text);

            TreeNode c1 = Structure(0, "C1"), c1a = Structure(1, "C1A");
            form.trees[0].SelectedNode = c1;
            form.trees[1].SelectedNode = c1a;
            // The status reports the link's number, here 1 as the first exception.
            form.LinkAsException();
            Assert.Contains("as exception 1", form.status.Text);

            form.trees[0].SelectedNode = null;
            form.trees[1].SelectedNode = null;
            // Clearing both trees first makes this a fresh selection, so the result comes from the
            // link and not from the selections made for it.
            form.trees[0].SelectedNode = c1;
            Assert.Same(c1a, form.trees[1].SelectedNode);
            form.trees[0].SelectedNode = null;
            // A child of the linked node finds the matching child on the other side.
            form.trees[1].SelectedNode = c1a.Nodes[0];
            Assert.Same(c1.Nodes[0], form.trees[0].SelectedNode);
        }
    }
}
