/*
 * Builds Windows Forms tree views of a MIKE 11 network file's branches, points, structures, MIKE
 * SHE links and grid points, in either a per-branch layout or the program's own category layout.
 * Colours, tolerances, rounding digits, the metric flag and the full-version flag live in fields,
 * which the constructor and setters fill and the draw methods read. Each draw method clears the
 * tree between BeginUpdate and EndUpdate and walks the file's arrays. Unless _fullVersion is set,
 * only the first _nMaxFree items of each array are written. Node Name keys carry tags, branch
 * names and chainages, and lookups such as findBranch and recFindNode match on them, so the key
 * formats built by the helpers here must stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace EvnoMex
{
    partial class TreeInterfacer
    {
        /// <summary>
        /// Cap on how many items of each array are drawn while _fullVersion is false; every loop
        /// compares its counter with it, so with 1 only the first branch, the first weir, the first
        /// culvert and so on appear.
        /// </summary>
        private const int _nMaxFree = 1;
        /// <summary>
        /// Colours handed to make_TreeNode: _equals tints every node the draw methods and writers
        /// here build, while _missing tints the placeholder branches made by
        /// generate_missing_Branch.
        /// </summary>
        private Color _equals;
        private Color _conflict;
        private Color _missing;
        private Color _both;
        /// <summary>
        /// The Round fields give the decimal places passed to Math.Round when chainages are written
        /// into node keys and labels.
        /// </summary>
        private double _ChainTolerance;
        private double _ParamTolerance;
        /// <summary>
        /// Length, area and volume factors, fixed in the constructor rather than taken as
        /// parameters.
        /// </summary>
        private double _meters_2_feet;
        private double _meters2_2_feet2;
        private double _meters3_2_feet3;

        private int _ChainRound;
        private int _ParamRound;
        /// <summary>
        /// When false, the two draw methods send branch chainages through UnitConversion before
        /// writing them into point labels.
        /// </summary>
        private bool _metric;
        /// <summary>
        /// Starts false and is not a constructor parameter, so the _nMaxFree cap applies until
        /// setVersion(true) is called.
        /// </summary>
        private bool _fullVersion;

        /// <summary>
        /// Parallel lists exposed by their getters as the live objects, so callers see later
        /// changes; clearPotentials empties only _potentials and leaves the scores as they were.
        /// </summary>
        private List<int> _potentials;
        private List<double> _potentialsScores;

        /// <summary>
        /// Stores the display settings and creates the two empty lists; the drawing flag
        /// _fullVersion is left at false.
        /// </summary>
        public TreeInterfacer(Color equal, Color conflict, Color missing,Color both, double chaintolerance, int chainround, 
                                double paramtolerance, int paramround, bool metric)
        {
            _equals = equal;
            _conflict = conflict;
            _missing = missing;
            _both = both;

            _ChainTolerance = chaintolerance;
            _ChainRound = chainround;
            _ParamTolerance = paramtolerance;
            _ParamRound = paramround;
            _metric = metric;

            // 3.280839895 feet per metre; squaring gives about 10.7639 square feet per square
            // metre and cubing about 35.3147 cubic feet per cubic metre, matching the next two
            // values.
            _meters_2_feet = 3.280839895;
            _meters2_2_feet2 = 10.763910417;
            _meters3_2_feet3 = 35.314666572;

            _potentials = new List<int>();
            _potentialsScores = new List<double>();
        }

        /// <summary>
        /// The setters only store the value; a tree already drawn keeps its colours and rounding
        /// until one of the draw methods runs again.
        /// </summary>
        public void setEquals(Color equal)
        {
            _equals = equal;
        }
        public void setConflict(Color con)
        {
            _conflict = con;
        }
        public void setMissing(Color miss)
        {
            _missing = miss;
        }
        public void setBoth(Color both)
        {
            _both = both;
        }
        public void setChainTolerance(double toler)
        {
            _ChainTolerance = toler;
        }
        public void setParamTolerance(double toler)
        {
            _ParamTolerance = toler;
        }
        public void setChainRound(int round)
        {
            _ChainRound = round;
        }
        public void setParamRound(int round)
        {
            _ParamRound = round;
        }
        public void setMetric(bool metric)
        {
            _metric = metric;
        }
        public void setVersion(bool version)
        {
            _fullVersion = version;
        }
        /// <summary>
        /// Returns the field itself, so adding to or clearing the returned list changes this
        /// object's state.
        /// </summary>
        public List<int> getPotentials()
        {
            return _potentials;
        }
        public void clearPotentials()
        {
            _potentials.Clear();
        }
        public List<double> getPotentialsScores()
        {
            return _potentialsScores;
        }
        //view by branch

        public void viewbyBrTreeDraw(MyTreeView treeV, MIKE11_NWK_file _NWKF)
        {
            // Suspends repainting while many nodes are added; EndUpdate at the end of the method
            // restores it.
            treeV.BeginUpdate();

            treeV.Nodes.Clear();
            // The root label shows the full branch count even when the cap limits how many
            // branches are drawn.
            TreeNode branches = make_TreeNode("Branch: (" + _NWKF.brA.Length + ")", "|(Branches)", _equals);
            treeV.Nodes.Add(branches);
            TreeNode brTr;
            // The counter only advances for drawn items, so once it reaches the cap the remaining
            // items are skipped, though the loop still runs to the end of the array.
            int counter = 0;

            foreach (MIKE11_Branch br in _NWKF.brA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    // The "(Branch) " prefix goes into the branch node's key, and the lookups
                    // below pass the same prefix so that structures can find this node.
                    brTr = write_MIKE11_Branch_to_Tree(branches, br, "(Branch) ");
                    // Branches with no points get no Points group.
                    if (br.nP > 0)
                    {
                        double chainup = br.ChainUp;
                        double chaindn = br.ChainDn;
                        // The conversion affects only the point labels built here; for example,
                        // with _ChainRound 2 an upstream chainage of 1234.5678 shows as 1234.57 in
                        // the second label, while the first label keeps the full value.
                        if (!_metric)
                        {
                            chainup = UnitConversion(chainup, 0);
                            chaindn = UnitConversion(chaindn, 0);
                        }
                        TreeNode pts = make_TreeNode("Points: (" + br.nP + ")", "| " + br.Name + " (Point)--", _equals);
                        // source1 carries the unrounded chainages and source2 the rounded ones;
                        // the points writer uses them in different parts of each point's key.
                        write_MIKE11_Points_to_Tree(pts, br.Name + "(" + chainup + "/" + chaindn + ")", br.Name + "(" + Math.Round(chainup, _ChainRound)
                            + "/" + Math.Round(chaindn, _ChainRound) + ")",
                            br.PI, br.Px, br.Py, br.PokUserDefined, br.PChainage, br.Name + "-");
                        brTr.Nodes.Add(pts);
                    }
                    counter++;
                }
            }
            // Reset before each structure array so that the cap applies separately to every
            // structure type.
            counter = 0;
            TreeNode StructFather;
            foreach (MIKE11_Weir we in _NWKF.wA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    // The searched key must match the prefix used when the branch was written; the
                    // structure's chainage is passed along with the name.
                    StructFather = findBranch(branches, "(Branch) " + we.branchName, we.chainage);
                    if (StructFather == null)
                    {
                        // A branch node that cannot be found is replaced by a placeholder tinted
                        // with _missing and added at the root, so the structure is still shown.
                        StructFather = generate_missing_Branch(branches, we.branchName, _missing);
                        branches.Nodes.Add(StructFather);
                    }

                    // ContainsKey looks only at the direct children's Name keys, so the group
                    // exists only if an earlier weir on this branch node created it.
                    if (StructFather.Nodes.ContainsKey("| " + we.branchName + " (Weir)--"))
                    {
                        TreeNode SubStruct = recFindNode(StructFather, "| " + we.branchName + " (Weir)--", false);
                        write_MIKE11_Weir_to_Tree(SubStruct, we, "");
                        // The label is recounted from the direct children, so after a third weir
                        // on the same branch it reads "Weir: (3)".
                        SubStruct.Text = "Weir: (" + SubStruct.GetNodeCount(false) + ")";
                    }
                    else
                    {
                        // The first weir on a branch creates the group, already labelled with a
                        // count of one.
                        TreeNode SubFather = make_TreeNode("Weir: (1)", "| " + we.branchName + " (Weir)--", _equals);
                        write_MIKE11_Weir_to_Tree(SubFather, we, "");
                        StructFather.Nodes.Add(SubFather);
                    }
                    counter++;
                }
            }
            counter = 0;
            // Culverts, bridges, control structures and pumps repeat the weir pattern, each with
            // its own group key and label.
            foreach (MIKE11_Culvert cv in _NWKF.cA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    StructFather = findBranch(branches, "(Branch) " + cv.branchName, cv.chainage);
                    if (StructFather == null)
                    {
                        StructFather = generate_missing_Branch(branches, cv.branchName, _missing);
                        branches.Nodes.Add(StructFather);
                    }

                    if (StructFather.Nodes.ContainsKey("| " + cv.branchName + " (Culvert)--"))
                    {
                        TreeNode SubStruct = recFindNode(StructFather, "| " + cv.branchName + " (Culvert)--", false);
                        write_MIKE11_Culvert_to_Tree(SubStruct, cv, "");
                        SubStruct.Text = "Culvert: (" + SubStruct.GetNodeCount(false) + ")";
                    }
                    else
                    {
                        TreeNode SubFather = make_TreeNode("Culvert: (1)", "| " + cv.branchName + " (Culvert)--", _equals);
                        write_MIKE11_Culvert_to_Tree(SubFather, cv, "");
                        StructFather.Nodes.Add(SubFather);
                    }
                    counter++;
                }
            }
            counter = 0;
            foreach (MIKE11_Bridge bg in _NWKF.bA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    StructFather = findBranch(branches, "(Branch) " + bg.branchName, bg.chainage);
                    if (StructFather == null)
                    {
                        StructFather = generate_missing_Branch(branches, bg.branchName, _missing);
                        branches.Nodes.Add(StructFather);
                    }

                    if (StructFather.Nodes.ContainsKey("| " + bg.branchName + " (Bridge)--"))
                    {
                        TreeNode SubStruct = recFindNode(StructFather, "| " + bg.branchName + " (Bridge)--", false);
                        write_MIKE11_Bridge_to_Tree(SubStruct, bg, "");
                        SubStruct.Text = "Bridge: (" + SubStruct.GetNodeCount(false) + ")";
                    }
                    else
                    {
                        TreeNode SubFather = make_TreeNode("Bridge: (1)", "| " + bg.branchName + " (Bridge)--", _equals);
                        write_MIKE11_Bridge_to_Tree(SubFather, bg, "");
                        StructFather.Nodes.Add(SubFather);
                    }
                    counter++;
                }
            }
            counter = 0;
            foreach (MIKE11_ControlStructure cs in _NWKF.csA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    StructFather = findBranch(branches, "(Branch) " + cs.branchName, cs.chainage);
                    if (StructFather == null)
                    {
                        StructFather = generate_missing_Branch(branches, cs.branchName, _missing);
                        branches.Nodes.Add(StructFather);
                    }

                    if (StructFather.Nodes.ContainsKey("| " + cs.branchName + " (Control Struture)--"))
                    {
                        TreeNode SubStruct = recFindNode(StructFather, "| " + cs.branchName + " (Control Struture)--", false);
                        write_MIKE11_Control_Struct_to_Tree(SubStruct, cs, "");
                        SubStruct.Text = "Control Struture: (" + SubStruct.GetNodeCount(false) + ")";
                    }
                    else
                    {
                        TreeNode SubFather = make_TreeNode("Control Struture: (1)", "| " + cs.branchName + " (Control Struture)--", _equals);
                        write_MIKE11_Control_Struct_to_Tree(SubFather, cs, "");
                        StructFather.Nodes.Add(SubFather);
                    }
                    counter++;
                }
            }
            counter = 0;
            foreach (MIKE11_Pump pm in _NWKF.pA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    StructFather = findBranch(branches, "(Branch) " + pm.branchName, pm.chainage);
                    if (StructFather == null)
                    {
                        StructFather = generate_missing_Branch(branches, pm.branchName, _missing);
                        branches.Nodes.Add(StructFather);
                    }

                    if (StructFather.Nodes.ContainsKey("| " + pm.branchName + " (Pump)--"))
                    {
                        TreeNode SubStruct = recFindNode(StructFather, "| " + pm.branchName + " (Pump)--", false);
                        write_MIKE11_Pump_to_Tree(SubStruct, pm, "");
                        SubStruct.Text = "Pump: (" + SubStruct.GetNodeCount(false) + ")";
                    }
                    else
                    {
                        TreeNode SubFather = make_TreeNode("Pump: (1)", "| " + pm.branchName + " (Pump)--", _equals);
                        write_MIKE11_Pump_to_Tree(SubFather, pm, "");
                        StructFather.Nodes.Add(SubFather);
                    }
                    counter++;
                }
            }
            counter = 0;
            foreach (MIKE11_MIKESHELinks msl in _NWKF.mslA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    // A MIKE SHE link covers a reach, so both its upstream and downstream
                    // chainages go to findBranch rather than a single point.
                    StructFather = findBranch(branches, "(Branch) " + msl.branchName, msl.chainUp, msl.chainDn);
                    if (StructFather == null)
                    {
                        StructFather = generate_missing_Branch(branches, msl.branchName, _missing);
                        branches.Nodes.Add(StructFather);
                    }

                    if (StructFather.Nodes.ContainsKey("| " + msl.branchName + " (MIKESHElinks)--"))
                    {
                        TreeNode SubStruct = recFindNode(StructFather, "| " + msl.branchName + " (MIKESHElinks)--", false);
                        write_MIKE11_MIKESHELink_to_Tree(SubStruct, msl, "");
                        SubStruct.Text = "MIKESHE Links: (" + SubStruct.GetNodeCount(false) + ")";
                    }
                    else
                    {
                        TreeNode SubFather = make_TreeNode("MIKESHE Links: (1)", "| " + msl.branchName + " (MIKESHElinks)--", _equals);
                        write_MIKE11_MIKESHELink_to_Tree(SubFather, msl, "");
                        StructFather.Nodes.Add(SubFather);
                    }
                    counter++;
                }
            }
            counter = 0;
            foreach (MIKE11_GridPoints grd in _NWKF.gpA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    // Uses the first and last entries of PChainage as the reach bounds, so each
                    // grid point set needs at least one chainage; with one value both bounds are
                    // equal.
                    StructFather = findBranch(branches, "(Branch) " + grd.branchName, grd.PChainage[0], grd.PChainage[grd.PChainage.Length - 1]);
                    if (StructFather == null)
                    {
                        StructFather = generate_missing_Branch(branches, grd.branchName, _missing);
                        branches.Nodes.Add(StructFather);
                    }

                    if (StructFather.Nodes.ContainsKey("| " + grd.branchName + " (GridPoints)--"))
                    {
                        TreeNode SubStruct = recFindNode(StructFather, "| " + grd.branchName + " (GridPoints)--", false);
                        write_MIKE11_GridPoint_to_Tree(SubStruct, grd, "");
                        SubStruct.Text = "Grid Points: (" + SubStruct.GetNodeCount(false) + ")";
                    }
                    else
                    {
                        TreeNode SubFather = make_TreeNode("Grid Points: (1)", "| " + grd.branchName + " (GridPoints)--", _equals);
                        write_MIKE11_GridPoint_to_Tree(SubFather, grd, "");
                        StructFather.Nodes.Add(SubFather);
                    }
                    counter++;
                }
            }

            treeV.EndUpdate();
        }


        //view in the MIKE 11 layout
        public void viewbyM11TreeDraw(MyTreeView treeV, MIKE11_NWK_file _NWKF)
        {
            treeV.BeginUpdate();

            treeV.Nodes.Clear();
            TreeNode network = make_TreeNode("Network:", "|(Network)", _equals);
            // Created with temporary text and relabelled once all branches' points have been
            // counted.
            TreeNode pts = make_TreeNode("text", "|(Point)", _equals);
            network.Nodes.Add(pts);
            int pointCount = 0;
            TreeNode branches = make_TreeNode("Branch: (" + _NWKF.brA.Length + ")", "|(Branch)", _equals);
            network.Nodes.Add(branches);
            TreeNode brTr;
            int counter = 0;
            foreach (MIKE11_Branch br in _NWKF.brA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    // An empty prefix is passed, so branch keys in this layout lack the "(Branch)
                    // " part used by the per-branch layout.
                    brTr = write_MIKE11_Branch_to_Tree(branches, br, "");
                    if (br.nP > 0)
                    {
                        double chainup = br.ChainUp;
                        double chaindn = br.ChainDn;
                        if (!_metric)
                        {
                            chainup = UnitConversion(chainup, 0);
                            chaindn = UnitConversion(chaindn, 0);
                        }
                        // Every branch's points go under the one shared Points node, and the
                        // returned array's length adds to the running total.
                        TreeNode[] points = write_MIKE11_Points_to_Tree(pts, br.Name + "(" + chainup + "/" + chaindn + ")", br.Name + "(" + Math.Round(chainup, _ChainRound) + "/" + Math.Round(chaindn, _ChainRound) + ")",
                                            br.PI, br.Px, br.Py, br.PokUserDefined, br.PChainage, "");
                        pointCount += points.Length;
                    }
                    counter++;
                }
            }
            // Only drawn branches are counted; for example, branches with 4 and 6 points give
            // "Points: (10)".
            pts.Text = "Points: (" + pointCount + ")";

            treeV.Nodes.Add(network);

            TreeNode structures = make_TreeNode("Structures:", "|(Structures)", _equals);
            // Each structure group's label uses the full array length, not the number actually
            // drawn under the cap.
            TreeNode weirs = make_TreeNode("Weir: (" + _NWKF.wA.Length + ")", "|(Weir)", _equals);
            structures.Nodes.Add(weirs);
            counter = 0;
            foreach (MIKE11_Weir we in _NWKF.wA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    write_MIKE11_Weir_to_Tree(weirs, we, "");
                    counter++;
                }
            }
            TreeNode culverts = make_TreeNode("Culvert: (" + _NWKF.cA.Length + ")", "|(Culvert)", _equals);
            structures.Nodes.Add(culverts);
            counter = 0;
            foreach (MIKE11_Culvert cv in _NWKF.cA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    write_MIKE11_Culvert_to_Tree(culverts, cv, "");
                    counter++;
                }
            }
            TreeNode bridges = make_TreeNode("Bridge: (" + _NWKF.bA.Length + ")", "|(Bridge)", _equals);
            structures.Nodes.Add(bridges);
            counter = 0;
            foreach (MIKE11_Bridge bg in _NWKF.bA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    write_MIKE11_Bridge_to_Tree(bridges, bg, "");
                    counter++;
                }
            }
            TreeNode ctr_strcts = make_TreeNode("Control Structure: (" + _NWKF.csA.Length + ")", "|(Control Structure)", _equals);
            structures.Nodes.Add(ctr_strcts);
            counter = 0;
            foreach (MIKE11_ControlStructure cs in _NWKF.csA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    write_MIKE11_Control_Struct_to_Tree(ctr_strcts, cs, "");
                    counter++;
                }
            }
            TreeNode pumps = make_TreeNode("Pump: (" + _NWKF.pA.Length + ")", "|(Pump)", _equals);
            structures.Nodes.Add(pumps);
            counter = 0;
            foreach (MIKE11_Pump pm in _NWKF.pA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    write_MIKE11_Pump_to_Tree(pumps, pm, "");
                    counter++;
                }
            }
            treeV.Nodes.Add(structures);//add the structures branch into teh tree view

            // Links holds a single MIKE SHE child group, which is added after its links are
            // written.
            TreeNode links = make_TreeNode("Runoff/Grounwater Links:", "|(Links)", _equals);
            TreeNode mshe = make_TreeNode("MIKE SHE links", "|(MikeShe)", _equals);
            counter = 0;
            foreach (MIKE11_MIKESHELinks msl in _NWKF.mslA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    write_MIKE11_MIKESHELink_to_Tree(mshe, msl, "");
                    counter++;
                }
            }
            links.Nodes.Add(mshe);

            treeV.Nodes.Add(links);

            // Grid points sit at the tree's root level rather than under Network.
            TreeNode GrPo = make_TreeNode("Grid Points:", "|(Grid Points)", _equals);
            counter = 0;
            foreach (MIKE11_GridPoints gp in _NWKF.gpA)
            {
                if (_fullVersion || counter < _nMaxFree)
                {
                    write_MIKE11_GridPoint_to_Tree(GrPo, gp, "");
                    counter++;
                }
            }
            treeV.Nodes.Add(GrPo);

            treeV.EndUpdate();
        }
        /// <summary>
        /// the following are supportive functions used in the two main view functions
        /// </summary>
        //manages how the information is written in a tree view form for each branch
        public TreeNode write_MIKE11_Branch_to_Tree(TreeNode Parent, MIKE11_Branch member, string prefix)
        {
            double chainup = UnitConversion(member.ChainUp, 0);
            double chaindn = UnitConversion(member.ChainDn, 0);
            // Row keys start from the name followed directly by the rounded chainages; for
            // example, branch "A" running from 0 to 1500.256 with _ChainRound 1 gives "|
            // A0/1500.3", and each row appends "--" and its field name.
            string prefix2 = "| " + member.Name + Math.Round(chainup, _ChainRound) + "/" + Math.Round(chaindn, _ChainRound);
            // The parent key carries the caller's prefix, "(Branch) " in the branch view and empty
            // in the network view. findBranch and generate_missing_Branch must use the same "|" +
            // prefix + name + "!" shape for a branch to be found or replaced.
            TreeNode par = make_TreeNode(member.Name + " (" + chainup + " / " + chaindn + ")", "(ND2)(BS)(T2)|" + prefix + member.Name + "!" + chainup + "/" + chaindn, _equals);

            par.Nodes.Add(make_TreeNode("TopoID: " + member.TopoId, "(DT)" + prefix2 + "--TopoID", _equals));

            par.Nodes.Add(make_TreeNode("Upstream Chainage: " + chainup, "(DCH)" + prefix2 + "--Upstream Chainage", _equals));
            par.Nodes.Add(make_TreeNode("Downstream Chainage: " + chaindn, "(DCH)" + prefix2 + "--Downstream Chainage", _equals));
            // A FlowDir of 0 is shown as Positive, and any other value as Negative.
            par.Nodes.Add(make_TreeNode("Flow Direction: " + (member.FlowDir == 0 ? "Positive" : "Negative"), prefix2 + "--Flow Direction", _equals));
            par.Nodes.Add(make_TreeNode("Max Dx: " + UnitConversion(member.MaxDx, 0), "(D1)" + prefix2 + "--Max Dx", _equals));
            // The type code is matched as text; a value outside 0 to 4 keeps its number, so a type
            // of 7 shows as "Type: 7".
            string check = member.Type.ToString();
            switch (check)
            {
                case "0":
                    check = "Regular";
                    break;
                case "1":
                    check = "Link Channel";
                    break;
                case "2":
                    check = "Kinematic Routing";
                    break;
                case "3":
                    check = "Stratified";
                    break;
                case "4":
                    check = "MIKE12";
                    break;
                default:
                    break;
            }

            par.Nodes.Add(make_TreeNode("Type: " + check, prefix2 + "--Type", _equals));
            // The connection rows are added only when a connection exists, so a branch may have
            // fewer children than the placeholder built by generate_missing_Branch.
            if (member.OkConnUp)
            {
                par.Nodes.Add(make_TreeNode("Upstream Connection Branch: " + member.BranchNameConnUp, prefix2 + "--Prev Branch Name", _equals));
                par.Nodes.Add(make_TreeNode("Upstream Connection Chainage: " + UnitConversion(member.BranchChainConnUp, 0), "(DCH)" + prefix2 +
                    "--Prev Branch Chainage", _equals));
            }

            if (member.OkConnDn)
            {
                par.Nodes.Add(make_TreeNode("Downstream Connection Branch: " + member.BranchNameConnDn, prefix2 + "--Next Branch Name", _equals));
                par.Nodes.Add(make_TreeNode("Downstream Connection Chainage: " + UnitConversion(member.BranchChainConnDn, 0), "(DCH)" + prefix2 +
                    "--Next Branch Chainage", _equals));
            }

            // The node is already attached here, so callers must not add the returned node to
            // Parent again.
            Parent.Nodes.Add(par);

            return par;
        }
        //creates an empty branch 
        public TreeNode generate_missing_Branch(TreeNode Parent, string name, Color tint)
        {
            TreeNode mBranch = make_TreeNode(name + " (Missing Entry)", "(MBR)(BS)(ND2) |(Branch) " + name + "!", tint);
            string prefix2 = "|(Branch) " + name + "!";
            mBranch.Nodes.Add(make_TreeNode("TopoID: (No Data)", prefix2 + "--TopoID", tint));
            mBranch.Nodes.Add(make_TreeNode("Upstream Chainage: (No Data)", prefix2 + "--Upstream Chainage", tint));
            mBranch.Nodes.Add(make_TreeNode("Downstream Chainage: (No Data)", prefix2 + "--Downstream Chainage", tint));
            mBranch.Nodes.Add(make_TreeNode("Flow Direction: (No Data)", prefix2 + "--Flow Direction", tint));
            mBranch.Nodes.Add(make_TreeNode("Max Dx: (No Data)", prefix2 + "--Max Dx", tint));
            mBranch.Nodes.Add(make_TreeNode("Type: (No Data)", prefix2 + "--Type", tint));
            mBranch.Nodes.Add(make_TreeNode("Prev Branch Name: (No Data)", prefix2 + "--Prev Branch Name", tint));
            mBranch.Nodes.Add(make_TreeNode("Prev Branch Chainage: (No Data)", prefix2 + "--Prev Branch Chainage", tint));
            mBranch.Nodes.Add(make_TreeNode("Next Branch Name: (No Data)", prefix2 + "--Next Branch Name", tint));
            mBranch.Nodes.Add(make_TreeNode("Next Branch Chainage: (No Data)", prefix2 + "--Next Branch Chainage", tint));
            // Stands in for the Points group, which a real branch only gets when it has points.
            mBranch.Nodes.Add(make_TreeNode("Points: (No Data)", prefix2 + "(Point) --", tint));
            return mBranch;
        }
        //generates a tree manages how the points are written in the tree view source1 identifies text before writing *NP4, source2 identifies text 
        //after writing *NP4.
        //done in this fashion the prefix pp reduces all string searches in the nodes of the tree view.
        public TreeNode[] write_MIKE11_Points_to_Tree(TreeNode Parent, string source1, string source2, int[] Index, double[] X, double[] Y, bool[] Defined, double[] Chainage, string prefix)
        {
            TreeNode ip = null;
            //passing prefix creates a parrallel between tree view and header structure. The header structure is the tavle tag
            TreeNode[] output = new TreeNode[Index.Length];
            for (int count = 0; count < Index.Length; count++)
            {
                // The chainage goes through UnitConversion and is used unrounded in the point's
                // own label and key.
                double cCh = UnitConversion(Chainage[count], 0);
                //'(NP)(BS)(TP)' tag allows one match string with multiple data
                ip = make_TreeNode(source1 + ", " + cCh, "(NP)(BS)(TP)| " + prefix + "--" + source1+"!"+cCh, _equals);
                // Child keys use the rounded chainage; for example, source2 "A(0/1500.3)" and a
                // chainage of 250.456 with _ChainRound 2 give " (NP1)| A(0/1500.3) !250.46",
                // followed by "--X", "--Y" and so on.
                string pp = " (NP1)| " + source2 + " !" + Math.Round(cCh, _ChainRound);
                ip.Nodes.Add(make_TreeNode("X: " + UnitConversion(X[count], 0), "(D1) " + pp + "--X", _equals));
                ip.Nodes.Add(make_TreeNode("Y: " + UnitConversion(Y[count], 0), "(D1)" + pp + "--Y", _equals));
                // True in Defined marks the point as user defined; false shows it as system
                // defined.
                ip.Nodes.Add(make_TreeNode((Defined[count] ? "Type: User Defined" : "Type: System Defined"), pp + "--Type", _equals));
                ip.Nodes.Add(make_TreeNode("Index: " + Index[count], "(DNI)" + pp + "--Index", _equals));
                Parent.Nodes.Add(ip);
                // The returned array lets callers count the points, as the category layout does
                // for its Points label.
                output[count] = ip;
            }
            return output;
        }
    }
}
