/*
 * Builds WinForms tree nodes for MIKE 11 pumps, MIKE SHE links and grid points, then finds and
 * pairs nodes across trees by parsing the keys kept in each node's Name. A Name holds tags such as
 * "(ND)", "(NCS)", "(NP)", "(ND2)", "(BS)" or "(T1)" before its first "|", and after it the
 * branch, label and chainage text that matching reads back out. FindNode and the recFindNode
 * overloads walk a tree and pass each child to checkNode. checkNode picks a comparison from the
 * tags both names share, may prefix a matched node's Name with "(EX)", "(EX2)" or "(EX3)", and
 * records near misses in the shared _potentials list. generateException then stamps two paired
 * roots and all their descendants with an exception tag, and findBranch finds the branch node
 * whose chainage range holds given chainages.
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
      /// Adds one pump node under Parent and returns it. "(ND)" in its Name makes checkNode compare
      /// the text between the first "|" and the last "!", plus the chainage after that "!". "(T1)"
      /// makes generateException read this node's chainage from the Text after the comma.
      /// structureType must be 0, 1 or 2, because it indexes a three-entry array, and a value of 2
      /// also adds a reservoir child.
      /// </summary>
      public TreeNode write_MIKE11_Pump_to_Tree(TreeNode Parent, MIKE11_Pump member, string prefix){

          // The chainage is converted once, and that converted value goes into both Text and Name,
          // so later chainage comparisons in checkNode work on converted numbers.
          double branchChainage = UnitConversion(member.chainage, 0);

          // Example: branch "B1", label "L1", chainage 250 and prefix "P" give Text "B1, 250" and
          // Name "(ND)(BS)(T1) | P--B1##L1 !250". checkNode then reads "| P--B1##L1 " as the key,
          // "##L1 " as the label and 250 as the chainage.
          TreeNode pump = make_TreeNode(member.branchName + ", " + branchChainage, "(ND)(BS)(T1) | " + prefix + "--" + member.branchName + "##" + member.label + " !" + branchChainage, _equals);

          //prefix for the structure members in the tree
          string prefix2 = "| " + member.branchName + "##" + member.label + "--" + Math.Round(branchChainage, _ChainRound);

          // Child Names built on prefix2 have no "!" and none of checkNode's category tags, so
          // they first go through the default rule, an exact match of everything from "|" onward.
          pump.Nodes.Add(make_TreeNode("Label: " + member.label, prefix2 + "--Label", _equals));
          pump.Nodes.Add(make_TreeNode("Topo ID: " + member.topoId, "(DT)" + prefix2 + "--TopoID", _equals));

          //Structure type

          string[] StrucTypeArray = new string[] { "Regular", "Side Structure", "Side Structure + Reservoir" };
          // A structureType outside 0 to 2 throws IndexOutOfRangeException here.
          pump.Nodes.Add(make_TreeNode("Structure Type: " + StrucTypeArray[member.structureType], prefix2 + "--StructType", _equals));

          //control parameters

          string[] ControlArray = new string[] { "Start Level: ", "Stop Level: ", "Start-up Period: ", "Close down Period: " };

          // controlParameters must hold at least four values. Entries 0 and 1 are levels and are
          // unit-converted; entries 2 and 3 are periods and are shown as stored.
          for (int i = 0; i < ControlArray.Length; i++)
          {
              double value;

              value = member.controlParameters[i];
              if (i == 0 || i == 1)
              {
                  value = UnitConversion(value, 0);
              }

              // The child key ends in the caption itself, e.g. "(D1)| B1##L1--250--Start Level: ",
              // which recgenerateException later reads from after the last "--".
              pump.Nodes.Add(make_TreeNode(ControlArray[i] + value, "(D1)" + prefix2 + "--" + ControlArray[i], _equals));
          }

          //pump data (Tabulated Characteristic/Discharge)

          //pumpdata prefix
          TreeNode PumpData = make_TreeNode("Pump Data", prefix2 + "--PumpData", _equals);

          // PumpData_okDischarge selects the fixed-discharge layout; otherwise the tabulated
          // layout lists one row per characteristic point. Child keys extend PumpData.Name, so
          // they read "...--PumpData--Discharge" and so on.
          if (member.PumpData_okDischarge)
          {
              PumpData.Nodes.Add(make_TreeNode("Specification Type: Fixed Discharge", PumpData.Name + "--SpecificationType", _equals));
              PumpData.Nodes.Add(make_TreeNode("Discharge: " + UnitConversion(member.PumpData_Discharge, 2), "(D1)" + PumpData.Name + "--Discharge", _equals));
          }
          else
          {
              PumpData.Nodes.Add(make_TreeNode("Specification Type: Tabulated Characteristic", PumpData.Name + "--SpecificationType", _equals));
              PumpData.Nodes.Add(make_TreeNode("Outlet Level: " + UnitConversion(member.PumpData_OutletLevel, 0), PumpData.Name + "--OutletLevel", _equals));

              // nQDH sets how many rows are read, so dH and q must each hold at least nQDH
              // entries. Row keys end in "--QdH " plus the index, e.g. "--QdH 0", which keeps each
              // row's key unique.
              for (int i = 0; i < member.nQDH; i++)
              {
                  PumpData.Nodes.Add(make_TreeNode(i + "|    dH: " + UnitConversion(member.dH[i], 0) + "  |  Q: " + UnitConversion(member.q[i], 2), PumpData.Name + "--QdH " + i, _equals));
              }
          }

          pump.Nodes.Add(PumpData);


          // Only structure type index 2 (side structure plus reservoir) gets the subtree built by
          // ReservoirNode.
          if (member.structureType == 2)
          {//add reservoir stuff
              TreeNode resvNode = ReservoirNode(prefix2, member.storageType, member.applyXY, member.coordXY, member.initArea,member.elevationData);
              pump.Nodes.Add(resvNode);
          }

          // The pump is attached to Parent before it is returned, so callers receive a node that
          // is already in the tree.
          Parent.Nodes.Add(pump);

          return pump;
        }

      /// <summary>
      /// Adds one MIKE SHE link node under Parent and returns it. "(ND2)" sends it to the checkNode
      /// rule that compares the key between "|" and the first "!" and the "up/down" pair after it.
      /// "(T2)" makes generateException read that pair from the parentheses in Text. Example:
      /// branch "B1", prefix "P" and chainages 0 and 1000 give Text "B1 (0 / 1000)" and Name
      /// "(ND2)(BS)(T2)|MIKESHELink--PB1 !0/1000".
      /// </summary>
      public TreeNode write_MIKE11_MIKESHELink_to_Tree(TreeNode Parent, MIKE11_MIKESHELinks member,string prefix)
      {

          string prefix2;
          double chainUp = UnitConversion(member.chainUp, 0);
          double chainDn = UnitConversion(member.chainDn, 0);

          // Child keys round both chainages to _ChainRound. The parent's Name and Text keep the
          // full converted values, which checkNode and findBranch parse back.
          prefix2 = "|MIKESHELink--" + member.branchName + Math.Round(chainUp, _ChainRound) + " / " + Math.Round(chainDn, _ChainRound);
          string text = member.branchName + " (" + chainUp + " / " + chainDn + ")";

          TreeNode MIKESHE = make_TreeNode(text, "(ND2)(BS)(T2)" + "|MIKESHELink--" + prefix + member.branchName + " !" + chainUp +"/"+ chainDn, _equals);

          MIKESHE.Nodes.Add(make_TreeNode("Upstream Chainage: " + UnitConversion(member.chainUp, 0), "(D1)" + prefix2 + "--Upstream Chainage", _equals));
          MIKESHE.Nodes.Add(make_TreeNode("Downstream Chainage: " + UnitConversion(member.chainDn, 0), "(D1)" + prefix2 + "--Downstream Chainage", _equals));

          string conductance;
          conductance =member.Conductance.ToString();
          // Codes other than 0, 1 and 2 keep their numeric text, so the row still shows a value
          // for an unknown code.
          switch (conductance)
          {
              case "0":
                  conductance = "Aquifer Only";
                  break;
              case "1":
                  conductance = "Aquifer + Bed";
                  break;
              case "2":
                  conductance = "River Bed Only";
                  break;
          }
          MIKESHE.Nodes.Add(make_TreeNode("Conductance: " + conductance, prefix2 + "--Conductance", _equals));

          MIKESHE.Nodes.Add(make_TreeNode("Leakage Coefficient: " + member.leakageCoef, "(D1)" + prefix2 + "--Leakage Coefficient", _equals));

          // A flood code of -99999 leaves out all three optional rows; any other value shows them.
          if (!member.floodCode.Equals(-99999))
          {//optional fill only if filled in MIKESHE creator
              MIKESHE.Nodes.Add(make_TreeNode("Flood Code: " + member.floodCode, prefix2 + "--Flood Code", _equals));
              MIKESHE.Nodes.Add(make_TreeNode("Bed Topography: " + (member.bedTopo ? "Use Grid Data" : "Use Cross Section"), prefix2 + "--Bed Topography", _equals));
              MIKESHE.Nodes.Add(make_TreeNode("Bed Leakage: " + (member.bedLeak ? "Use River Data" : "Use Grid Data"), prefix2 + "--Bed Leakage", _equals));
          }

          MIKESHE.Nodes.Add(make_TreeNode("Weir Coefficient: " + member.weirCoef, "(D1)" + prefix2 + "--WeirCoeff", _equals));
          MIKESHE.Nodes.Add(make_TreeNode("Head Exponent: " + member.headExpo, "(D1)" + prefix2 + "--HeadExpo", _equals));
          MIKESHE.Nodes.Add(make_TreeNode("Min US. Height above bank: " + UnitConversion(member.minUpstreamHeight, 0), "(D1)" + prefix2 + "--minUpHigh", _equals));

          // The minimum flow area row appears only when overbank spillage is enabled, so otherwise
          // identical links can differ by one child.
          if (member.okoverbankSpillage)
              MIKESHE.Nodes.Add(make_TreeNode("Min Flow Area for overbank Spillage: " + UnitConversion(member.minflowArea, 1), "(D1)" + prefix2 + "--MinFlow", _equals));

          MIKESHE.Nodes.Add(make_TreeNode("Linear Reservoir Exchange: " + (member.linResvExch ? "Losing Reach" : "Gaining Reach"), prefix2 + "--LinResvEx", _equals));

          Parent.Nodes.Add(MIKESHE);

          return MIKESHE;

      }

      /// <summary>
      /// Adds one node per branch, with one child per calculation point, and returns it. PChainage
      /// must not be empty, since its first and last elements are read. type, data and Pchecked
      /// must be at least as long as PChainage.
      /// </summary>
      public TreeNode write_MIKE11_GridPoint_to_Tree(TreeNode Parent, MIKE11_GridPoints member, string prefix)
      {
          //writes a MIKE 11 gridpoint to the tree

          double firstchainage = UnitConversion(member.PChainage[0], 0);
          double lastchainage = UnitConversion(member.PChainage[member.PChainage.Length - 1], 0);

          string prefix2 = "| " + member.branchName + firstchainage + "/" + lastchainage;
          // The branch node's Name has no "!" and no "(ND)", so checkNode compares it on
          // everything from "|" onward. For example, branch "B1" from 0 to 1000 gives "|
          // B10/1000--" after the tags.
          TreeNode GridPoint = make_TreeNode(member.branchName + " (" + firstchainage + " / " + lastchainage + ")", prefix + "(BS)(S)" + prefix2 + "--", _equals);

          for (int j = 0; j < member.PChainage.Length; j++)
          {  

                  double chainage = UnitConversion(member.PChainage[j],0);
                  bool type = member.type[j];
                  byte data = member.data[j];
                  string dataType = "";
                  // Data codes other than 0, 1 and 2 leave the column empty.
                  switch (data)
                  {
                      case 0:
                          dataType = "-";
                          break;
                      case 1:
                          dataType = "X-sec";
                          break;
                      case 2:
                          dataType = "Structure";
                          break;
                  }

                  // Example row: chainage 250, checked, type true and data 1 give "250:  |
                  // checked  |  Q  |  X-sec".
                  string text = chainage + ":  |  " + (member.Pchecked[j] ? "checked" : "unchecked") + "  |  " + (type ? "Q" : "h") + "  |  " + dataType;
                  // Each point carries "(ND)" and its chainage after "!", so checkNode pairs
                  // points on the same branch whose chainages differ by at most _ChainTolerance.
                  // The key holds no "##", so the label checks are skipped.
                  TreeNode GridPoint1 = make_TreeNode(text, "(ND) (D4)" + prefix2 + "--GridPoint-- !" + chainage, _equals);
                  GridPoint.Nodes.Add(GridPoint1);
          }
                      
               Parent.Nodes.Add(GridPoint);
               return GridPoint;
      }

      /// <summary>
      /// Builds a node whose Name is the key the matching code parses and whose ForeColor is the
      /// given tint. The writers above use it for every node they create directly.
      /// </summary>
      public TreeNode make_TreeNode(string text, string name, Color tint)
      {//makes the colored tree node

          TreeNode node = new TreeNode(text);
          node.Name = name;
          node.ForeColor = tint;

          return node;
      }

      /// <summary>
      /// Searches the view for a node whose Name, from its first "|" on, equals target's ignoring
      /// case, so leading tags do not affect a top-level match. Each top-level child is checked
      /// itself, then searched in depth with the string overload before the next child is tried,
      /// and the first hit is returned. Both strings must contain "|", because Substring throws on
      /// the -1 that IndexOf returns when it is absent. Null means not found.
      /// </summary>
      public TreeNode FindNode(MyTreeView root, string target)
      {
          TreeNode newroot;

          foreach (TreeNode child in root.Nodes)
          {
              if (child.Name.Substring(child.Name.IndexOf("|")).Equals(target.Substring(target.IndexOf("|")), StringComparison.InvariantCultureIgnoreCase))
              {//if the root nodes are the same then the target is the root
                  return child;
              }
              else if (child.Nodes.Count > 0)
              {
                  //recursive find node to see if the node is in any node on the tree
                  newroot = recFindNode(child, target, true);
                  if (newroot != null)
                      return newroot;
              }
          }
          return null;
      }

      /// <summary>
      /// Looks for target among root's direct children. When searchdepth is false and target's Name
      /// has "(BS)", it runs a binary search with nodeSort, which only finds the node if root's
      /// children are already ordered the way nodeSort compares them. Otherwise it hands target's
      /// Name to the string overload, which runs checkNode on each child.
      /// </summary>
      public TreeNode recFindNode(TreeNode root, TreeNode target,Boolean searchdepth)
      {
          TreeNode newroot = null;
          if (!searchdepth && target.Name.Contains("(BS)"))
          {//speedup for equality checker
              //binary search for speedup
              int first = 0;
              int last = root.Nodes.Count - 1;

              while (first <= last)
              {
                  double middle;
                  // Midpoint of the current range; e.g. first 0 and last 5 give 2.
                  middle = Math.Floor((first + last) / 2d);

                  double compareValue;
                  Comparer<TreeNode> comparer = new nodeSort();
                  compareValue = comparer.Compare(root.Nodes[(int)middle], target);

                  if (compareValue == 0)
                  {
                      newroot = root.Nodes[(int)middle];
                      // Setting first past last ends the loop after a hit, and newroot keeps the
                      // match.
                      first = last + 1;
                  }
                  else
                  {
                      // A negative result means the middle child sorts before target, so the
                      // search continues in the upper half; a positive result continues in the
                      // lower half.
                      if (compareValue < 0)
                      {
                          first = (int)middle + 1;
                      }
                      else
                      {
                          if (compareValue > 0)
                          {
                              last = (int)middle - 1;
                          }
                      }
                  }
              }
              // Returns null when the range empties without a zero comparison. This path never
              // calls checkNode, so it neither renames nodes nor adds to _potentials.
              return newroot;
          }
          else
          {//searchdepth
              return recFindNode(root, target.Name, searchdepth);
          }
                   
      }
      
      /// <summary>
      /// Returns the first child of root that checkNode accepts, in child order. With searchdepth
      /// true, checkNode descends into each child before the next sibling is tried, giving a
      /// depth-first search. With it false, only direct children are checked, and near misses may
      /// be added to _potentials.
      /// </summary>
      public TreeNode recFindNode(TreeNode root, string target, Boolean searchdepth)
      {
          TreeNode newroot = null;

          foreach (TreeNode node in root.Nodes)
          {
              newroot = checkNode(root, node, target,searchdepth);
              if (newroot != null)
              {
                  return newroot;//if not null then the node was found
              }
          }
          return null;//not found
      }

     /// <summary>
     /// Compares one node's Name with target and returns node on a match or null otherwise. The
     /// rule used depends on a tag both strings contain, tried in this order: "(EX:", "(ND)",
     /// "(NCS)", "(NP)", "(ND2)", "(ND3)", then a default rule. Once a tag rule is chosen, a
     /// failure there skips the remaining rules. Exception matches prefix node.Name itself, so the
     /// mark stays on the node after this call.
     /// </summary>
     public TreeNode checkNode(TreeNode root, TreeNode node, string target, Boolean searchdepth)
     {//this is an important function it takes node wnd checks to see if it equals the target


         if (node.Name.Contains("(EX:") && target.Contains("(EX:"))
         {//quick exception checking
             // Both names are compared up to their first ")". For names stamped by
             // generateException that part is the exception tag, so nodes stamped with the same
             // tag match each other.
             string nodeExNum=node.Name.Substring(0,node.Name.IndexOf(")"));
             string targetExNum = target.Substring(0, target.IndexOf(")"));
             if (nodeExNum.Equals(targetExNum, StringComparison.InvariantCultureIgnoreCase))
             {
                 return node;
             }
         }
         else if (node.Name.Contains("(ND)") && target.Contains("(ND)"))
         {//found a node in network data section

             // "(ND)" names keep the chainage after the last "!", and the key runs from the first
             // "|" up to that "!".
             double currentcham = Convert.ToDouble(node.Name.Substring(node.Name.LastIndexOf("!") + 1));
             double targetcham = Convert.ToDouble(target.Substring(target.LastIndexOf("!") + 1));

             string currentfile = node.Name.Substring(node.Name.IndexOf("|"), node.Name.LastIndexOf("!") - node.Name.IndexOf("|"));
             string targetfile = target.Substring(target.IndexOf("|"), target.LastIndexOf("!") - target.IndexOf("|"));
             // Example: "| P--B1##L1 " at 250 and at 250.4 match only if 0.4 is at most
             // _ChainTolerance.
             if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetcham - currentcham) <= _ChainTolerance)
             {
                 return node;
             }
             else if (currentfile.Contains("##") && targetfile.Contains("##"))
             {//checks MIKE11 Labels
                 string currentlabel = currentfile.Substring(currentfile.IndexOf("##"));
                 string targetlabel = targetfile.Substring(targetfile.IndexOf("##"));
                 currentfile = currentfile.Substring(0, currentfile.IndexOf("##"));
                 targetfile = targetfile.Substring(0, targetfile.IndexOf("##"));
                 // A label match pairs structures even when their chainages differ. It applies
                 // only when target asks for "(EX)" and neither side is already tied to an
                 // exception, marked "(*)" or marked "(M)".
                 if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && currentlabel.Equals(targetlabel, StringComparison.InvariantCultureIgnoreCase)
                  && target.Contains("(EX)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//check path
                     // The prefix goes before the existing tags, so the "|" key and the chainage
                     // after "!" are unchanged for later parsing.
                     node.Name = "(EX)" + node.Name;
                     return node;
                 }
                 else if(currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetcham - currentcham) <= _ChainTolerance
                 && target.Contains("(EX2)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//check chainage
                     node.Name = "(EX2)"+node.Name;
                     return node;
                 }
                 else if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && !searchdepth && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//nonmatching exception file
                     _potentials.Add(node.Parent.Nodes.IndexOf(node));
                 }
             }
         }
         else if (node.Name.Contains("(NCS)") && target.Contains("(NCS)"))
         {//control structure in network

             // Same key and chainage split as the "(ND)" rule, using the last "!".
             double currentcham = Convert.ToDouble(node.Name.Substring(node.Name.LastIndexOf("!") + 1));
             double targetcham = Convert.ToDouble(target.Substring(target.LastIndexOf("!") + 1));

             string currentfile = node.Name.Substring(node.Name.IndexOf("|"), node.Name.LastIndexOf("!") - node.Name.IndexOf("|"));
             string targetfile = target.Substring(target.IndexOf("|"), target.LastIndexOf("!") - target.IndexOf("|"));

             if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetcham - currentcham) <= _ChainTolerance)
             {
                 return node;
             }
             else
             {
                 // Control structure keys are laid out as branch, then "##" label, then "%%"
                 // structure type; the label is the text between "##" and "%%".
                 string currentlabel = currentfile.Substring(currentfile.IndexOf("##"), currentfile.IndexOf("%%") - currentfile.IndexOf("##"));
                 string targetlabel = targetfile.Substring(targetfile.IndexOf("##"), targetfile.IndexOf("%%") - targetfile.IndexOf("##"));
                 string currentStructType = currentfile.Substring(currentfile.IndexOf("%%"));
                 string targetStructType = targetfile.Substring(targetfile.IndexOf("%%"));
                 // Only the part before "##" is kept as the branch for the checks below; e.g. "|
                 // B1##W1%%2 " gives branch "| B1", label "##W1" and type "%%2 ".
                 currentfile = currentfile.Substring(0, currentfile.IndexOf("##"));
                 targetfile = targetfile.Substring(0, targetfile.IndexOf("##"));

                 // The order of these checks sets precedence: full match gives "(EX)", two of
                 // structure type, label and chainage give "(EX2)", weaker agreement gives
                 // "(EX3)". Each only applies when the target asks for "(EX)" or "(EX2)" and
                 // neither node is already tied to an exception.
                 if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && currentlabel.Equals(targetlabel, StringComparison.InvariantCultureIgnoreCase)
                     && Math.Abs(targetcham - currentcham) <= _ChainTolerance && target.Contains("(EX)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//branch, chainage and label all match
                     node.Name = "(EX)" + node.Name;
                     return node;
                 }
                 else if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetcham - currentcham) <= _ChainTolerance && currentStructType.Equals(targetStructType, StringComparison.InvariantCultureIgnoreCase) && target.Contains("(EX2)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {// structure type and chainage match
                     node.Name = "(EX2)"+node.Name;
                     return node;
                 }
                 else if(currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && currentlabel.Equals(targetlabel, StringComparison.InvariantCultureIgnoreCase)
                     && currentStructType.Equals(targetStructType, StringComparison.InvariantCultureIgnoreCase) && target.Contains("(EX2)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//structure type and label match
                     node.Name = "(EX2)"+node.Name;
                     return node;
                 }
                 else if(currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetcham - currentcham) <= _ChainTolerance && target.Contains("(EX2)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//chainage matches but not label
                     node.Name = "(EX3)"+node.Name;
                     return node;
                 }
                 else if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && currentlabel.Equals(targetlabel, StringComparison.InvariantCultureIgnoreCase) && target.Contains("(EX2)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//label matches but not chainage
                     node.Name = "(EX3)" + node.Name;
                     return node;
                 }
                 else if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && currentStructType.Equals(targetStructType, StringComparison.InvariantCultureIgnoreCase) && target.Contains("(EX2)") && !target.Contains("(EX:") && !node.Name.Contains("(EX:") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {//structure type matches but not label or chainage
                     node.Name = "(EX3)" + node.Name;
                     return node;
                 }
             }
         }
         else if (node.Name.Contains("(NP)") && target.Contains("(NP)"))
         {//branch point node
             // Branch point names use the first "!" and a key of the form "| branch(start/stop)";
             // e.g. "| B1(0/1000)" gives branch "| B1", start 0 and stop 1000.
             double currentcham = Convert.ToDouble(node.Name.Substring(node.Name.IndexOf("!") + 1));
             double targetcham = Convert.ToDouble(target.Substring(target.IndexOf("!") + 1));
             string currentfile = node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("!") - node.Name.IndexOf("|"));
             string targetfile = target.Substring(target.IndexOf("|"), target.IndexOf("!") - target.IndexOf("|"));

             // The branch is everything before the last "(", so a "(" inside the branch name stays
             // part of it.
             string currentBranch = currentfile.Substring(0, currentfile.LastIndexOf("("));
             string targetBranch = targetfile.Substring(0, targetfile.LastIndexOf("("));

             double currentStart = Convert.ToDouble(currentfile.Substring(currentfile.LastIndexOf("(") + 1, currentfile.IndexOf("/") - currentfile.LastIndexOf("(") - 1));
             double targetStart = Convert.ToDouble(targetfile.Substring(targetfile.LastIndexOf("(") + 1, targetfile.IndexOf("/") - targetfile.LastIndexOf("(") - 1));

             double currentStop = Convert.ToDouble(currentfile.Substring(currentfile.IndexOf("/") + 1, currentfile.LastIndexOf(")") - currentfile.IndexOf("/") - 1));
             double targetStop = Convert.ToDouble(targetfile.Substring(targetfile.IndexOf("/") + 1, targetfile.LastIndexOf(")") - targetfile.IndexOf("/") - 1));

             // All of chainage, start and stop must agree within tolerance, which pairs branch
             // points on branches covering the same stretch even when their point counts differ.
             if (currentBranch.Equals(targetBranch, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetcham - currentcham) <= _ChainTolerance && Math.Abs(targetStart - currentStart) <= _ChainTolerance && Math.Abs(targetStop - currentStop) <= _ChainTolerance)
             {
                 return node;
             }//checks that the branches have the same length, which helps with matching points where the number of points doesn't match
         }
         else if (node.Name.Contains("(ND2)") && target.Contains("(ND2)"))
         {//MIKESHE link

             // "(MBR)" on either side switches to matching by root: only the key between "|" and
             // the first "!" is compared, and chainages are ignored.
             if (node.Name.Contains("(MBR)") || target.Contains("(MBR)"))
             {//covers match by root
                 string currentfile = node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("!") - node.Name.IndexOf("|"));
                 string targetfile = target.Substring(target.IndexOf("|"), target.IndexOf("!") - target.IndexOf("|"));
                 if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase))
                     return node;
             }
             else
             {
                 string currentStartstop = node.Name.Substring(node.Name.IndexOf("!") + 1);
                 string targetStartstop = target.Substring(target.IndexOf("!") + 1);

                 double currentStart = Convert.ToDouble(currentStartstop.Substring(0, currentStartstop.IndexOf("/")));
                 double currentStop = Convert.ToDouble(currentStartstop.Substring(currentStartstop.IndexOf("/") + 1));
                 double targetStart = Convert.ToDouble(targetStartstop.Substring(0, targetStartstop.IndexOf("/")));
                 double targetStop = Convert.ToDouble(targetStartstop.Substring(targetStartstop.IndexOf("/") + 1));

                 string currentfile = node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("!") - node.Name.IndexOf("|"));
                 string targetfile = target.Substring(target.IndexOf("|"), target.IndexOf("!") - target.IndexOf("|"));

                 // Both ends must agree within _ChainTolerance for a plain match.
                 if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetStart - currentStart) <= _ChainTolerance && Math.Abs(targetStop - currentStop) <= _ChainTolerance)
                     return node;
                 else if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && !node.Name.Contains("(EX:") && !target.Contains("(EX:") && target.Contains("(EX)") && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))
                 {
                     node.Name = "(EX)" + node.Name;
                     return node;
                 }
                 else if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && !searchdepth && !node.Name.Contains("(*)") && !node.Name.Contains("(M)"))//covers nonmatching parameters
                 {
                     _potentials.Add(node.Parent.Nodes.IndexOf(node));
                 }

             }
         }
         else if (node.Name.Contains("(ND3)") && target.Contains("(ND3)"))
         {//culvert Q/h and hydraulic parameter rows

             // Culvert rows use _ParamTolerance rather than _ChainTolerance for the number after
             // the first "!".
             double currentcham = Convert.ToDouble(node.Name.Substring(node.Name.IndexOf("!") + 1));
             double targetcham = Convert.ToDouble(target.Substring(target.IndexOf("!") + 1));

             string currentfile = node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("!") - node.Name.IndexOf("|"));
             string targetfile = target.Substring(target.IndexOf("|"), target.IndexOf("!") - target.IndexOf("|"));
             if (currentfile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Abs(targetcham - currentcham) <= _ParamTolerance)
             {
                 return node;
             }
         }
         else
         {
             // Default rule: an exact, case-insensitive match of everything from the first "|" on.
             // It covers nodes such as structure child rows, whose keys hold no "!".
             if (node.Name.Substring(node.Name.IndexOf("|")).Equals(target.Substring(target.IndexOf("|")), StringComparison.InvariantCultureIgnoreCase))
             {//the node text matches the target text
                 return node;
             }
             else if (node.Name.Contains("(NP1)") && target.Contains("(NP1)"))
             {//if the node is a slice node
                 string nodefile = node.Name.Substring(node.Name.IndexOf("|") + 1, node.Name.IndexOf("!") - node.Name.IndexOf("|") - 1);
                 string targetfile = target.Substring(target.IndexOf("|") + 1, target.IndexOf("!") - target.IndexOf("|") - 1);
                 //if the branch is the same and the slices are the same and the chainage is the same to tolerance then the nodes are the same
                 double currentCham = Convert.ToDouble(node.Name.Substring(node.Name.IndexOf("!") + 1, node.Name.IndexOf("--") - node.Name.IndexOf("!") - 1));
                 double targetCham = Convert.ToDouble(target.Substring(target.IndexOf("!") + 1, target.IndexOf("--") - target.IndexOf("!") - 1));

                 string currenthead = node.Name.Substring(node.Name.IndexOf("--"));
                 string targethead = target.Substring(target.IndexOf("--"));
                 // Rounding the gap to _ChainRound first removes tiny floating-point differences
                 // before the tolerance test.
                 if (nodefile.Equals(targetfile, StringComparison.InvariantCultureIgnoreCase) && Math.Round(Math.Abs(targetCham - currentCham), _ChainRound) <= _ChainTolerance && currenthead.Equals(targethead, StringComparison.InvariantCultureIgnoreCase))
                 {//returns the node if it is an exact match

                     return node;
                 }
             }
             else if (!node.Name.Contains("(MBR)") && target.Contains("(MBR)") && !node.Name.Contains("##") && !target.Contains("##"))
             {//covers matching by root

                 if (node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("--") - node.Name.IndexOf("|") - 1).Equals(target.Substring(target.IndexOf("|"), target.IndexOf("!") - target.IndexOf("|") - 1), StringComparison.InvariantCultureIgnoreCase))
                 {
                     return node;
                 }
             }
             else if (node.Name.Contains("(MBR)") && !target.Contains("(MBR)") && !node.Name.Contains("##") && !target.Contains("##"))
             {
                 if (node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("!") - node.Name.IndexOf("|") - 1).Equals(target.Substring(target.IndexOf("|"), target.IndexOf("--") - target.IndexOf("|") - 1), StringComparison.InvariantCultureIgnoreCase))
                 {
                     return node;
                 }
             }
             else if (!node.Name.Contains("(MBR)") && target.Contains("(MBR)"))
             {
                 if (node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("##") - node.Name.IndexOf("|") - 1).Equals(target.Substring(target.IndexOf("|"), target.IndexOf("!") - target.IndexOf("|") - 1), StringComparison.InvariantCultureIgnoreCase))
                 {
                     return node;
                 }
             }
             else if (node.Name.Contains("(MBR)") && !target.Contains("(MBR)"))
             {
                 if (node.Name.Substring(node.Name.IndexOf("|"), node.Name.IndexOf("!") - node.Name.IndexOf("|") - 1).Equals(target.Substring(target.IndexOf("|"), target.IndexOf("##") - target.IndexOf("|") - 1), StringComparison.InvariantCultureIgnoreCase))
                 {
                     return node;
                 }
             }
         }

         // Reached whenever no rule returned, including when a tag rule was chosen and failed.
         // With searchdepth true, node's children are searched and their first match is returned.
         if (node.Nodes.Count > 0 && searchdepth == true)
         {
             TreeNode newroot = recFindNode(node, target, searchdepth);
             if (newroot != null)
             {
                 return newroot;
             }
         }

         return null;
     }
       
      /// <summary>
      /// Pairs root1 and root2 as an exception. Each gets "(*)" just before its first "|" if
      /// missing, which keeps checkNode's exception and candidate rules from claiming it again.
      /// Then each Name, and every descendant's Name, is prefixed with Exceptiontag. For "(T1)" or
      /// "(T2)" roots, the prefix also carries the other root's chainage text after "(EXV: ".
      /// root1's tags alone choose this, and root2's Text is parsed the same way.
      /// </summary>
      public void generateException(TreeNode root1, TreeNode root2, String Exceptiontag)
      {
          //generates an exception between two nodes
          string num="";
          string lbl1 = "";
          string lbl2 = "";
          if (!root1.Name.Contains("(*)") && !root2.Name.Contains("(*)"))
          {
              // Example: "(ND)(BS)(T1) | P--B1##L1 !250" becomes "(ND)(BS)(T1) (*)| P--B1##L1
              // !250".
              root1.Name = root1.Name.Substring(0, root1.Name.IndexOf("|")) + "(*)" + root1.Name.Substring(root1.Name.IndexOf("|"));
              root2.Name = root2.Name.Substring(0, root2.Name.IndexOf("|")) + "(*)" + root2.Name.Substring(root2.Name.IndexOf("|"));
          }
          else if (!root1.Name.Contains("(*)") && root2.Name.Contains("(*)"))
          {
              root1.Name = root1.Name.Substring(0, root1.Name.IndexOf("|")) + "(*)" + root1.Name.Substring(root1.Name.IndexOf("|"));
          }
          else if (root1.Name.Contains("(*)") && !root2.Name.Contains("(*)"))
          {
              root2.Name = root2.Name.Substring(0, root2.Name.IndexOf("|")) + "(*)" + root2.Name.Substring(root2.Name.IndexOf("|"));
          }


          if (root1.Name.Contains("(T1)"))
          {
              // Pump Text is "branch, chainage", so the text after ", " is the chainage; e.g. "B1,
              // 250" gives "250". Each root takes the other root's value.
              num=") (EXV: ";
              lbl1 = root2.Text.Substring(root2.Text.IndexOf(",") + 2);
              lbl2 = root1.Text.Substring(root1.Text.IndexOf(",") + 2);
          }
          else if (root1.Name.Contains("(T2)"))
          {
              num=") (EXV: ";
              // Link Text is "branch (up / down)", so the text inside the first parentheses is
              // taken, e.g. "0 / 1000".
              lbl1 = root2.Text.Substring(root2.Text.IndexOf("(") + 1, root2.Text.IndexOf(")") - root2.Text.IndexOf("(") - 1);
              lbl2 = root1.Text.Substring(root1.Text.IndexOf("(") + 1, root1.Text.IndexOf(")") - root1.Text.IndexOf("(") - 1);
          }
          // Example with tag TAG and a "(T1)" root: root1's Name becomes "TAG) (EXV: 250) "
          // followed by its old Name. For other kinds, num and the labels stay empty, giving "TAG)
          // " plus the old Name. Either way the first ")" follows the tag, which is the part
          // checkNode's "(EX:" rule compares.
          root1.Name = Exceptiontag + num + lbl1 + ") " + root1.Name;
          // Children are stamped through recgenerateException, so every row under a paired root
          // carries the same tag.
          if (root1.Nodes.Count > 0)
          {
              foreach (TreeNode node in root1.Nodes)
              {
                  recgenerateException(node,Exceptiontag);
              }
          }
          root2.Name = Exceptiontag + num + lbl2 + ") " + root2.Name;
          if (root2.Nodes.Count > 0)
          {
              foreach (TreeNode node in root2.Nodes)
              {
                  recgenerateException(node,Exceptiontag);
              }
          }
      }

      /// <summary>
      /// Stamps root and all its descendants. The text after the last "--", starting from that
      /// pair's second hyphen, goes after the tag; e.g. "(D1)| B1##L1--250--Start Level: " becomes
      /// "TAG-Start Level: ) (D1)| B1##L1--250--Start Level: ". A Name without "--" has its whole
      /// text copied in, since LastIndexOf returns -1.
      /// </summary>
      public void recgenerateException(TreeNode root, String Exceptiontag)
      {
          root.Name = Exceptiontag + root.Name.Substring(root.Name.LastIndexOf("--") + 1) + ") " + root.Name;
          if (root.Nodes.Count > 0)
          {
              foreach (TreeNode child in root.Nodes)
                  recgenerateException(child, Exceptiontag);
          }
      }

      /// <summary>
      /// Returns the first child of root whose key between the first "|" and the first "!" equals
      /// target ignoring case, and whose "start/stop" range after "!" holds the converted chainage,
      /// ends included. A child whose Text contains "(Missing Entry)" is returned on a key match
      /// without a range check. Returns null if no child fits.
      /// </summary>
      TreeNode findBranch(TreeNode root, string target, double chainage)
      {
          //finds which branch the structures in MIKESHE creator are on
          string targetbranch;
          foreach (TreeNode node in root.Nodes)
          {
              // Names need a "!" after the "|" and a "/" after the "!". The key excludes the "|"
              // itself, so for a link Name such as "...|MIKESHELink--PB1 !0/1000" it is
              // "MIKESHELink--PB1 ", with its trailing space.
              targetbranch = node.Name.Substring(node.Name.IndexOf("|") + 1, node.Name.IndexOf("!") - node.Name.IndexOf("|") - 1);

              if (node.Text.Contains("(Missing Entry)") && targetbranch.Equals(target, StringComparison.InvariantCultureIgnoreCase))
              {
                  return node;
              }

              if (targetbranch.Equals(target, StringComparison.InvariantCultureIgnoreCase))
              {
                  double chainage1 = Convert.ToDouble(node.Name.Substring(node.Name.IndexOf("!") + 1, node.Name.IndexOf("/") - node.Name.IndexOf("!") - 1));
                  double chainage2 = Convert.ToDouble(node.Name.Substring(node.Name.IndexOf("/") + 1));

                  // The stored bounds are already converted numbers, so chainage is converted
                  // before comparing; e.g. bounds 0 and 1000 accept a converted 1000 but not
                  // 1000.5.
                  if (chainage1 <= UnitConversion(chainage, 0) && UnitConversion(chainage, 0) <= chainage2)
                      return node;
              }
          }
          return null;
      }

      /// <summary>
      /// Returns a branch child whose range contains the converted chainage1 to chainage2 after
      /// rounding, or one lying strictly inside that span at both ends; missing entries on the
      /// branch are returned without a range check.
      /// </summary>
      TreeNode findBranch(TreeNode root, string target, double chainage1, double chainage2)
      {
          string targetbranch;
          // Both query chainages are converted once up front, because the bounds parsed from Names
          // are converted values.
          chainage1 = UnitConversion(chainage1, 0);
          chainage2 = UnitConversion(chainage2, 0);
          foreach (TreeNode node in root.Nodes)
          {
              targetbranch = node.Name.Substring(node.Name.IndexOf("|") + 1, node.Name.IndexOf("!") - node.Name.IndexOf("|") - 1);

              if (node.Text.Contains("(Missing Entry)") && targetbranch.Equals(target, StringComparison.InvariantCultureIgnoreCase))
              {
                  return node;
              }

              if (targetbranch.Equals(target, StringComparison.InvariantCultureIgnoreCase))
              {
                  double targetChain1 = Convert.ToDouble(node.Name.Substring(node.Name.IndexOf("!") + 1, node.Name.IndexOf("/") - node.Name.IndexOf("!") - 1));
                  double targetChain2 = Convert.ToDouble(node.Name.Substring(node.Name.IndexOf("/") + 1));

                  // Worked examples for a stored range of 100 to 500: a query of 200 to 400 passes
                  // the first test, because it lies inside. A query of 50 to 600 passes the
                  // second, because the range lies inside the query. A query of 50 to 300 fails
                  // both, so partly overlapping ranges are not returned. All values are rounded to
                  // _ChainRound first, so values that round alike count as equal.
                  if (Math.Round(targetChain1, _ChainRound) <= Math.Round(chainage1, _ChainRound) && Math.Round(chainage2, _ChainRound) <= Math.Round(targetChain2, _ChainRound) || (
                  Math.Round(targetChain1, _ChainRound) != Math.Round(chainage1, _ChainRound) && Math.Round(chainage2, _ChainRound) != Math.Round(targetChain2, _ChainRound) && Math.Round(targetChain1, _ChainRound) > Math.Round(chainage1, _ChainRound) && Math.Round(chainage2, _ChainRound) > Math.Round(targetChain2, _ChainRound)))
                      return node;
              }
          }
          // Returns null when no child on the branch passes either test.
          return null;
      }
   }
}
