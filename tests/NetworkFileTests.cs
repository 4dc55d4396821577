/*
 * Reads the example network file and checks what TreeInterfacer draws from it. TreeSearch supplies
 * the helpers used here and, through a static import, by the form tests: a depth-first search by
 * exact node text, the texts of a node's direct children, and an interfacer with fixed settings.
 * Most tests either draw the whole file by branch, in the free or the full version, or call a
 * single write_ method under a bare root and search the returned subtree. Others check that a file
 * without the network section is refused, that Imperial units convert single values, and that an
 * exception-prefixed name finds a renamed culvert.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvnoMex.Tests
{
    static class TreeSearch
    {
        /// <summary>The first node, depth first, whose text is text.</summary>
        public static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                // A node is tested before its children and siblings in collection order, so the
                // first match in pre-order wins; the comparison is exact and case-sensitive, and
                // an empty collection gives null.
                TreeNode found = node.Text == text ? node : Find(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static string[] Texts(TreeNode node)
        {
            // Direct children only, in collection order; a leaf gives an empty array.
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        public static TreeInterfacer NewInterfacer()
        {
            // Each call builds a new interfacer with the same settings, so a unit or version
            // change in one test does not carry into another.
            return new TreeInterfacer(Color.Black, Color.Red, Color.Blue, Color.Purple, 1, 0, 0.01, 2, true);
        }
    }

    public class NetworkFileTests
    {
        /// <summary>
        /// Re-read for every test instance, so a test that writes into one of its arrays cannot
        /// affect the others.
        /// </summary>
        private readonly MIKE11_NWK_file file = new MIKE11_NWK_file("river.nwk11");

        private TreeNode DrawByBranch(bool fullVersion)
        {
            TreeInterfacer ti = TreeSearch.NewInterfacer();
            // The version must be set before drawing; false is the free version, which draws only
            // the first item of each list.
            ti.setVersion(fullVersion);
            MyTreeView tree = new MyTreeView();
            ti.viewbyBrTreeDraw(tree, file);
            return tree.Nodes[0];
        }

        [Fact]
        public void ReadsEveryKindOfTheExampleAndDrawsItByBranch()
        {
            // These lengths pin the example's content, which later tests index into directly
            // (csA[1], csA[3], pA[1], bA[2], wA[1]).
            Assert.Equal(new[] { 2, 4, 3, 7, 5, 2, 2, 2 }, new[] { file.brA.Length, file.wA.Length, file.cA.Length, file.bA.Length,
                file.csA.Length, file.pA.Length, file.mslA.Length, file.gpA.Length });

            TreeNode branches = DrawByBranch(false);
            TreeNode river = TreeSearch.Find(branches.Nodes, "RIVER (1000 / 6000)");
            // The heading counts both branches of the file even though the free version draws only
            // the first.
            Assert.Equal("Branch: (2)", branches.Text);
            Assert.Contains("Points: (3)", TreeSearch.Texts(river));
            Assert.Equal(new[] { "X: 512300", "Y: 6201800", "Type: User Defined", "Index: 1" },
                TreeSearch.Texts(TreeSearch.Find(river.Nodes, "RIVER(1000/6000), 1000")));
            // Nodes[1] is the table's second row; the padding before the comma is part of the
            // expected text.
            Assert.Equal("Level: 2.6   , Width: 12", TreeSearch.Find(river.Nodes, "Level_Width Table").Nodes[1].Text);
            Assert.NotNull(TreeSearch.Find(river.Nodes, "Geometry Type: Rectangular"));
            Assert.NotNull(TreeSearch.Find(river.Nodes, "Cb: 0.82"));
            Assert.NotNull(TreeSearch.Find(river.Nodes, "Apply to Values > 2"));
            Assert.NotNull(TreeSearch.Find(river.Nodes, "Control Value: 2, Target Value: 1.5"));
            Assert.NotNull(TreeSearch.Find(river.Nodes, "Conductance: Aquifer + Bed"));
            Assert.NotNull(TreeSearch.Find(river.Nodes, "1800:  |  checked  |  Q  |  Structure"));
            // The first pump stands on CANAL, which the file does not hold.
            TreeNode canal = TreeSearch.Find(branches.Nodes, "CANAL (Missing Entry)");
            // An item on a branch the file lacks is drawn under a placeholder branch node with
            // that name.
            Assert.NotNull(TreeSearch.Find(canal.Nodes, "Specification Type: Fixed Discharge"));
        }

        [Fact]
        public void TheFreeVersionDrawsOnlyTheFirstItemOfEachList()
        {
            TreeNode branches = DrawByBranch(false);
            Assert.Null(TreeSearch.Find(branches.Nodes, "TRIB (0 / 1200)"));
            // Single also demands that RIVER has exactly one child whose text starts with Weir.
            Assert.Equal("Weir: (1)", TreeSearch.Find(branches.Nodes, "RIVER (1000 / 6000)").Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("Weir")).Text);

            TreeNode full = DrawByBranch(true);
            Assert.NotNull(TreeSearch.Find(full.Nodes, "TRIB (0 / 1200)"));
            Assert.NotNull(TreeSearch.Find(full.Nodes, "Weir: (2)"));
        }

        [Fact]
        public void AFileWithoutTheNetworkSectionIsRefused()
        {
            string path = Path.GetTempFileName();
            // A well-formed file whose only section is cross sections.
            File.WriteAllText(path, "[MIKE_11_Cross_Sections]\n   x = 1\nEndSect  // MIKE_11_Cross_Sections\n");
            Exception ex = Assert.Throws<InvalidDataException>(() => new MIKE11_NWK_file(path));
            Assert.Contains("not a MIKE 11 network file", ex.Message);
            File.Delete(path);
        }

        [Fact]
        public void TheNegativeOrificeCoefficientsAreListed()
        {
            TreeNode onf = TreeSearch.Find(DrawByBranch(false).Nodes, "Orifice Negative Flow Coeff");
            // One child per row, in file order, each giving y/D and its coefficient.
            Assert.Equal(new[] { "y/D = 0.5:| Coefficient: 0.55", "y/D = 1:| Coefficient: 0.58" }, TreeSearch.Texts(onf));
        }

        [Fact]
        public void SubmergenceModeTwoShowsTheDeckExpansionLoss()
        {
            TreeNode submergence = TreeSearch.Find(DrawByBranch(false).Nodes, "Submergence:");
            Assert.Equal(new[] { "Mode: Energy Equation", "Bridge Level (bottom): 4.2", "Contraction Loss: 0.3", "Expansion Loss: 0.5" },
                TreeSearch.Texts(submergence));
        }

        [Fact]
        public void StatementsPumpsAndUsbprBridgesShowTheirOwnValues()
        {
            TreeInterfacer ti = TreeSearch.NewInterfacer();
            TreeNode root = new TreeNode();
            // Each write_ method adds its item under the given root and returns the new node, so
            // one item can be checked without drawing a whole file.
            TreeNode gate2 = ti.write_MIKE11_Control_Struct_to_Tree(root, file.csA[1], "");
            TreeNode target = TreeSearch.Find(gate2.Nodes, "Target Point Data:");
            Assert.Equal(new[] { "Target Summation Rule 1", "Target Summation 1", "Target Summation 2" }, TreeSearch.Texts(target));
            // The scaling data is the last child of the gate's last child.
            TreeNode scaling = gate2.Nodes[gate2.Nodes.Count - 1].LastNode;
            Assert.Equal(new[] { "Type of Scaling: Time Series", "Time Series File: .\\scale.dfs0", "Time Series Item: Factor", "Phase Shift: 0" },
                TreeSearch.Texts(scaling));

            Assert.Equal("Topo ID: T2020", ti.write_MIKE11_Pump_to_Tree(root, file.pA[1], "").Nodes[1].Text);
            Assert.NotNull(TreeSearch.Find(ti.write_MIKE11_Bridge_to_Tree(root, file.bA[2], "").Nodes, "Ratio: contraction (m = (1-M))"));
        }

        [Fact]
        public void ImperialUnitsConvertTheSluiceGateHeightAndLargeVolumes()
        {
            TreeInterfacer ti = TreeSearch.NewInterfacer();
            ti.setMetric(false);
            TreeNode root = new TreeNode();
            // 8.20209974 ft is 2.5 m / 0.3048.
            Assert.NotNull(TreeSearch.Find(ti.write_MIKE11_Control_Struct_to_Tree(root, file.csA[3], "").Nodes, "Gate Height: 8.20209974"));

            // 30 million cubic metres are over a billion cubic feet.
            file.wA[1].elevationData[2][1] = 3e7;
            // 13.1233596 ft is 4 m / 0.3048, and the volume over a billion is still printed as a
            // plain integer.
            Assert.NotNull(TreeSearch.Find(ti.write_MIKE11_Weir_to_Tree(root, file.wA[1], "").Nodes, "Elevation: 13.1233596,Volume: 1059439997"));
        }

        [Fact]
        public void AChainageExceptionFindsARenamedItemAtTheSameChainage()
        {
            TreeInterfacer ti = TreeSearch.NewInterfacer();
            TreeNode c1 = ti.write_MIKE11_Culvert_to_Tree(new TreeNode(), file.cA[0], "");
            TreeNode edited = new TreeNode();
            // The edited file's first culvert is written under its own root, which recFindNode
            // then searches.
            TreeNode c1a = ti.write_MIKE11_Culvert_to_Tree(edited, new MIKE11_NWK_file("river_edited.nwk11").cA[0], "");
            // Prefixing "(EX2)" to the original culvert's name lets the search return the renamed
            // C1A node at the same chainage.
            Assert.Same(c1a, ti.recFindNode(edited, "(EX2)" + c1.Name, false));
        }
    }
}
