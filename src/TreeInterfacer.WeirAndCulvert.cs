/*
 * Builds TreeView subtrees that display one weir or one culvert record, for the TreeInterfacer
 * partial class. Each method creates a top node keyed by branch, label and converted chainage,
 * then derives a memberName string that prefixes the key of every child node it adds. Scalar
 * properties become leaf nodes, numeric codes are mapped to display text, and the structure's type
 * decides which parameter groups and tables are added. Head loss factors and reservoir data are
 * handed to HLF_2_Tree and ReservoirNode. The finished subtree is attached to Parent only at the
 * end and is returned to the caller.
 */
using System;
using System.Windows.Forms;

namespace EvnoMex
{
    internal partial class TreeInterfacer
    {
        //This class has methods to write to a treeview

public TreeNode write_MIKE11_Weir_to_Tree( TreeNode Parent, MIKE11_Weir member, string prefix){
    
  // The chainage is converted once here and reused for the top node text, its key and the rounded
  // memberName, so all three show the same converted value.
  double chainage = UnitConversion(member.chainage);  
    
  //Add a parent node to the parent to denote the start of this reach
  TreeNode nParent = make_TreeNode(member.branchName + ", " + chainage,
                                   "(ND)(BS)(T1) | " + prefix + "--" + 
                                   member.branchName + "##" + member.label + 
                                   "!" + chainage,_equals);

  //This must be the exact reversal of the make first point node
  string memberName = "| " + member.branchName + "--" + member.label + "--" +       
                     Math.Round(chainage,_ChainRound); 

  // Every child key starts with memberName, so a node whose text is "Label: W1" gets a key such as
  // "| Main--W1--1250.5--Label" when the rounded chainage is 1250.5.
  nParent.Nodes.Add(make_TreeNode("Label: " + member.label, 
                                memberName + "--Label",_equals));

  nParent.Nodes.Add(make_TreeNode("Topo ID: " + member.topoId, 
                                "(DT)" + memberName + "--TopoID",_equals));
  
  // The structure type is used directly as an index into this array, so only 0, 1 and 2 are valid;
  // any other value throws IndexOutOfRangeException before the subtree is attached to Parent.
  string[] structTypes = new string[3] {"Regular", 
                                        "Side Structure",
                                        "Side Structure + Reservoir"};
  
  nParent.Nodes.Add(make_TreeNode("Structure Type: " + structTypes[member.structureType], 
                                memberName + "--StructType",_equals));
  
  nParent.Nodes.Add(make_TreeNode("Horizontal Offset: " +
                           UnitConversion(member.horizOffset),
                           "(D1)" + memberName + "--Horizontal Offset",_equals));

  // The weir type is switched on as text, so a code outside 0 to 4 keeps its digit string and
  // shows as, for example, "Type: 7".
  string type = member.type.ToString();
  
  switch(type){
     case "0": type = "Broad Crested Weir"; break;
     case "1": type = "Special Weir"; break;
     case "2": type = "Weir Formula 1"; break;
     case "3": type = "Weir Formula 2"; break;
     case "4": type = "Weir Formula 3"; break;
  }
  
  nParent.Nodes.Add(make_TreeNode("Type: " + type, 
                                 memberName + "--Type",_equals));

  // Valve codes 0 to 3 become names; any other code is shown as its own digits.
  string valveType = member.valve.ToString();

  switch(valveType){
    case "0": valveType = "None"; break;
    case "1": valveType = "Only Negative"; break;
    case "2": valveType = "Only Positive"; break;
    case "3": valveType = "No Flow"; break;
  }

  nParent.Nodes.Add(make_TreeNode("Valve Type: " + valveType, 
                                 memberName + "--Valve Type",_equals));

  
  
  
  
  // Only broad crested (0) and special (1) weirs get head loss factors, geometry nodes and the Q/h
  // table further down; types 2 to 4 get one formula parameter group instead, and any other type
  // gets neither.
  if( member.type == 0 || member.type == 1){//Types for Broad Crested and Special Weir
    HLF_2_Tree(nParent, member.headLossFactors, memberName); 

      
    // A geometry type of 0 shows as Level-width, and every other value shows as Cross Section DB.
    nParent.Nodes.Add(make_TreeNode(member.geometryType == 0 ? 
                                    "Geometry Type: Level-width" : 
                                    "Geometry Type: Cross Section DB",
                                    memberName + "--Geometry Type",_equals));
    nParent.Nodes.Add(make_TreeNode("Datum: " + 
                                   UnitConversion(member.geometryDatum),
                                   memberName + "--Datum",_equals));

    // The count only decides whether the table is written. The loop runs over
    // geometryLevels.Length, so geometryWidths must be at least that long or the indexing throws.
    if(member.nGeometryLevelWidth > 0 ){
      TreeNode lwp = make_TreeNode("Level_Width Table", memberName + "--LWTable",_equals);

      for(int i = 0; i < member.geometryLevels.Length; i++){
        lwp.Nodes.Add(make_TreeNode("Level: " + UnitConversion(member.geometryLevels[i]) +
                                    "   , Width: " + UnitConversion(member.geometryWidths[i]),
                                    "(D2)" + memberName + "--Geometery Level " + i,_equals));
      }

      nParent.Nodes.Add(lwp);
    }

  }else if(member.type == 2){//type for weir formula 1
    // Formula 1 reads weirFormulaParam entries 0 to 4, so that array needs at least five values.
    TreeNode wfp = make_TreeNode("Weir Formula Parameters",
                                 memberName + "--WFP",_equals);
    
    wfp.Nodes.Add(make_TreeNode("Width: " + 
                                UnitConversion(member.weirFormulaParam[0]),
                                "(D1)" + memberName + "--WFP0",_equals));

    wfp.Nodes.Add(make_TreeNode("Height: " +  
                               UnitConversion(member.weirFormulaParam[1]),
                                "(D1)" + memberName + "--WFP1",_equals));

                                
    // The coefficient and exponent are shown as stored, without UnitConversion, unlike the width,
    // height and invert level around them.
    wfp.Nodes.Add(make_TreeNode("Weir Coeff.: " + 
                                member.weirFormulaParam[2],
                                 "(D1)" + memberName + "--WFP2",_equals));

    wfp.Nodes.Add(make_TreeNode("Weir Exp.: " + 
                                member.weirFormulaParam[3],
                                 "(D1)" + memberName + "--WFP3",_equals));

    wfp.Nodes.Add( make_TreeNode("Invert Level: " + 
                                UnitConversion(member.weirFormulaParam[4]),
                               "(D1)" + memberName + "--WFP4",_equals));
    
    nParent.Nodes.Add(wfp);

  }else if(member.type == 3){//type for weir formula 2    
    // Formula 2 reads weirFormula2Param entries 0 to 2. Only the width and crest level pass
    // through UnitConversion.
    TreeNode wfp = make_TreeNode("Weir Formula 2 Parameters",
                                 memberName + "--WF2P",_equals);
    
    wfp.Nodes.Add(make_TreeNode("Weir Coeff.: " + member.weirFormula2Param[0],
                                "(D1)" + memberName + "--WF2P0",_equals));

    wfp.Nodes.Add(make_TreeNode("Width: " + 
                                UnitConversion(member.weirFormula2Param[1]),
                                "(D1)" + memberName + "--WF2P1",_equals));

    wfp.Nodes.Add(make_TreeNode("Crest Level: " + 
                               UnitConversion(member.weirFormula2Param[2]),
                                "(D1)" + memberName + "--WF2P2",_equals));

    nParent.Nodes.Add(wfp);
    
  }else if(member.type == 4){//type for weir formula 3    
    // Formula 3 reads weirFormula3Param entries 0 to 13. The first three go directly under this
    // node, and the rest are split into perfect, imperfect and submerged overflow groups.
    TreeNode wf3p = make_TreeNode("Weir Formula 3 Parameters",
      memberName + "--WF3P--",_equals);
    
    wf3p.Nodes.Add(make_TreeNode("Width: " +
                                UnitConversion(member.weirFormula3Param[0]),
      "(D1)" + memberName + "--WF3P0--",_equals));

    wf3p.Nodes.Add(make_TreeNode("Height: " +
                               UnitConversion(member.weirFormula3Param[1]),
                                 "(D1)" + memberName + "--WF3P1--",_equals));

    wf3p.Nodes.Add(make_TreeNode("Crest Level: " +
                                UnitConversion(member.weirFormula3Param[2]),
                                "(D1)" + memberName + "--WF3P2--",_equals));
  
    //Div Perfect Overflow
    TreeNode pof = make_TreeNode("Prefect Overflow", 
                                memberName + "--POF--",_equals);


    // Entries 3 to 13 are shown unconverted, and each node key carries its array index, for
    // example "--WF3P7--" for Alpha.
    pof.Nodes.Add(make_TreeNode("(hd/hu)i: " + member.weirFormula3Param[3],
                               memberName + "--WF3P3--",_equals));
                                           
    pof.Nodes.Add(make_TreeNode("a: " + member.weirFormula3Param[4],
                               "(D1)" + memberName + "--WF3P4--",_equals));

    pof.Nodes.Add(make_TreeNode("b: " + member.weirFormula3Param[5], 
                               "(D1)" + memberName + "--WF3P5--",_equals));

    pof.Nodes.Add(make_TreeNode("p: " + member.weirFormula3Param[6], 
                               "(D1)" + memberName + "--WF3P6--",_equals));

    //Div Imperfect Overflow
    TreeNode iof = make_TreeNode("Imperfect Overflow", 
                                memberName + "--IOF--",_equals);

    iof.Nodes.Add(make_TreeNode("Alpha: " + member.weirFormula3Param[7],
                               "(D1)" + memberName + "--WF3P7--",_equals));

    iof.Nodes.Add(make_TreeNode("Beta: " + member.weirFormula3Param[8],
                               "(D1)" + memberName + "--WF3P8--",_equals));

    iof.Nodes.Add(make_TreeNode("q: " + member.weirFormula3Param[9], 
                               "(D1)" + memberName + "--WF3P9--",_equals));

    //Div Submerged Overflow
    TreeNode sof = make_TreeNode("Submerged Overflow", 
                                memberName + "--SOF--",_equals);

    sof.Nodes.Add(make_TreeNode("Gamma: "+member.weirFormula3Param[10],
                               "(D1)" + memberName + "--WF3P10--",_equals));

    sof.Nodes.Add(make_TreeNode("Delta: " + member.weirFormula3Param[11],
                               "(D1)" + memberName + "--WF3P11--",_equals));

    sof.Nodes.Add(make_TreeNode("r: " + member.weirFormula3Param[12],
                               "(D1)" + memberName + "--WF3P12--",_equals));

    sof.Nodes.Add(make_TreeNode("(nh/hu)s: " + member.weirFormula3Param[13],
                               "(D1)" + memberName + "--WF3P13--",_equals));


    // The three overflow groups are filled first and then added in perfect, imperfect, submerged
    // order under the formula 3 node.
    wf3p.Nodes.Add(pof);
    wf3p.Nodes.Add(iof);
    wf3p.Nodes.Add(sof);
    nParent.Nodes.Add(wf3p);
  }

  //Add the resavoir node
  if(member.structureType == 2){
    // A reservoir subtree is added only for structure type 2, the "Side Structure + Reservoir"
    // entry of structTypes. Storage, coordinate, area and elevation data are passed through
    // unchanged together with memberName.
    TreeNode res = ReservoirNode(memberName,
                               member.storageType,
                               member.applyXY,
                               member.coordXY,
                               member.initArea,
                               member.elevationData);

    nParent.Nodes.Add(res);
  }
  
  //Write resulting QH table
  if(member.type == 0 || member.type == 1){
    
    // Rows are driven by Qs.Length. H_Pos, H_Neg, H_Weir, Width and Area are read at the same
    // index, so each must be at least as long as Qs.
    TreeNode qhTab = make_TreeNode("Q/h Table", memberName + "--QhTable",_equals);
    
    for(int i = 0; i < member.Qs.Length; i++){
       // Each row key ends with its index, so the first row is "...--QhTable0". The H, width and
       // area children repeat that index in their own keys.
       TreeNode qhRow = make_TreeNode("Q Value: " + 
                                  UnitConversion(member.Qs[i],2),
                                  memberName + "--QhTable" + i,_equals);

      //Write extra info to rows
      qhRow.Nodes.Add(make_TreeNode("H Positive: " +  
                                  UnitConversion(member.H_Pos[i]),
                                  "(D1)" + memberName + "--HPos" + i,_equals));

      qhRow.Nodes.Add(make_TreeNode("H Negative: " +  
                                  UnitConversion(member.H_Neg[i]),
                                  "(D1)" + memberName + "--HNeg" + i,_equals));
 
      qhRow.Nodes.Add(make_TreeNode("H Weir: " +  
                                  UnitConversion(member.H_Weir[i]),
                                  "(D1)" + memberName + "--HWeir" + i,_equals));
                                                                   
      qhRow.Nodes.Add(make_TreeNode("Width: " +  
                                  UnitConversion(member.Width[i]),
                                  "(D1)" + memberName + "--ResvWidth" + i,_equals));

      qhRow.Nodes.Add(make_TreeNode("Area: " +  
                                  UnitConversion(member.Area[i],1),
                                  "(D1)" + memberName + "--ResvArea" + i,_equals));

      qhTab.Nodes.Add(qhRow);
    }

    nParent.Nodes.Add(qhTab);
  }
  
  // The subtree is added to Parent only after it is complete, so an exception in any earlier step
  // leaves Parent unchanged.
  Parent.Nodes.Add(nParent);


  return(nParent);
}

/// <summary>
/// Culvert display. Unlike the weir, the culvert always writes head loss factors and always writes
/// the Q-h, hydraulic parameter and orifice coefficient tables. It calls UnitConversion on the
/// chainage at each use instead of once.
/// </summary>
public TreeNode write_MIKE11_Culvert_to_Tree(TreeNode Parent, MIKE11_Culvert member, string prefix){
    
//Add a parent node to the parent to denote the start of this reach
TreeNode nParent = make_TreeNode(member.branchName + ", " +
                                 UnitConversion(member.chainage),
                                 "(ND)(BS)(T1) | " + 
                                 prefix + member.branchName + "##" +
                                 member.label + " !" + 
                                 UnitConversion(member.chainage),_equals);

//This must be the exact reversal of the make first point node
string memberName = "| " + member.branchName + "--" + member.label + "--" +       
Math.Round(UnitConversion(member.chainage),_ChainRound); 

// Unlike the weir's top node key, the key above joins prefix and branch name with no "--" and puts
// a space before "!". This memberName is built the same way as the weir's.
nParent.Nodes.Add(make_TreeNode("Label: " + member.label, 
                                memberName + "--Label",_equals));

nParent.Nodes.Add(make_TreeNode("Topo ID: " + member.topoId,
                               "(DT)" + memberName + "--TopoID",_equals));

  
  string[] structTypes = new string[3] {"Regular", 
                                        "Side Structure",
                                        "Side Structure + Reservoir"};
  
  // The same three-entry lookup as for weirs, so a structure type outside 0 to 2 throws here.
  nParent.Nodes.Add(make_TreeNode("Structure Type: " + structTypes[member.structureType], 
                                memberName + "--StructType",_equals));
  
  nParent.Nodes.Add(make_TreeNode("Horizontal Offset: " +
                           UnitConversion(member.horizOffset),
                           "(D1)" + memberName + "--Horizontal Offset",_equals));

  
  // Inverts and length pass through UnitConversion. Manning's n and the culvert count below are
  // shown as stored.
  nParent.Nodes.Add(make_TreeNode("Upstream Invert: " + 
                           UnitConversion(member.upStreamInvert),
                                "(D1)" + memberName + "--Upstream Invert", _equals));

nParent.Nodes.Add(make_TreeNode("Downstream Invert: " + 
                           UnitConversion(member.dnStreamInvert),
                                "(D1)" + memberName + "--Downstream Invert", _equals));

nParent.Nodes.Add(make_TreeNode("Length: " + 
                           UnitConversion(member.length),
                                "(D1)" + memberName + "--Length", _equals));

nParent.Nodes.Add(make_TreeNode("Manning's n: " + 
                           member.mannings_n,
                                "(D1)" + memberName + "--Manning's n", _equals));

nParent.Nodes.Add(make_TreeNode("No. of Culverts: " + 
                           member.number,
                                "(D1)" + memberName + "--No. of Culverts", _equals));

string valveType = member.valve.ToString();

  // Unknown valve codes keep their digit string as the displayed name.
  switch(valveType){
    case "0": valveType = "None"; break;
    case "1": valveType = "Only Negative"; break;
    case "2": valveType = "Only Positive"; break;
    case "3": valveType = "No Flow"; break;
  }

  nParent.Nodes.Add(make_TreeNode("Valve Type: " + valveType, 
                                 memberName + "--Valve Type",_equals));

  // A section type of 0 is Closed, and any other value is shown as Open.
  nParent.Nodes.Add(make_TreeNode((member.sectionType == 0) ?
                           "Section Type: Closed" : "Section Type: Open",
                                memberName + "--Section Type",_equals));



  
  string gt = member.geometryType.ToString();

  // The geometry node is added with placeholder text before the switch, so it sits ahead of the
  // width, diameter or table nodes the switch adds. Its text is filled in after the switch.
  TreeNode gtn = make_TreeNode("text", memberName + "--Geometry Type",_equals);

  nParent.Nodes.Add(gtn);

  // Each geometry code adds its own detail nodes. Code 4 adds none, and an unmatched code keeps
  // its digit, which then shows as, for example, "Geometry Type: 6".
  switch(gt){
    case "0":
      gt = "Rectangular";
      nParent.Nodes.Add(make_TreeNode("Width: " + 
                           UnitConversion(member.rectangularWidth),
                                "(D1)" + memberName + "--Width", _equals));
      nParent.Nodes.Add(make_TreeNode("Height: " + 
                           UnitConversion(member.rectangularHeight),
                                "(D1)" + memberName + "--Height", _equals));
      break;
    case "1":
      gt = "Circular";
      nParent.Nodes.Add(make_TreeNode("Diameter: " + 
                           UnitConversion(member.circularDiameter),
                                "(D1)" + memberName + "--Diameter", _equals));
      break;
    case "2":
      gt = "Irregular with Level-Width table";
      TreeNode lw = make_TreeNode("Level Width Table",
                                memberName + "--LWTable",_equals);

      // The row count comes from nIrregularLevelWidth, not from the arrays, so irregularLevels and
      // irregularWidths must each hold at least that many entries.
      for(int i = 0; i < member.nIrregularLevelWidth; i++){
        lw.Nodes.Add(make_TreeNode("Level: " + 
                                UnitConversion(member.irregularLevels[i]) +
                                ", Width: " +
                                UnitConversion(member.irregularWidths[i]),
                                "(D2)" + memberName + "--Level-Width table " + i,_equals));
      }
      nParent.Nodes.Add(lw);
      break;

    case "3":
      // The depth-width case reads the same irregularLevels and irregularWidths arrays as the
      // level-width case. Only the labels and the key text differ.
      gt = "Irregular with Depth-Width table";
      TreeNode dw = make_TreeNode("Depth Width Table",
                                memberName + "--DWTable",_equals);

      for(int i = 0; i < member.nIrregularLevelWidth; i++){
        dw.Nodes.Add(make_TreeNode("Depth: " + 
                                UnitConversion(member.irregularLevels[i]) +
                                ", Width: " +
                                UnitConversion(member.irregularWidths[i]),
                                "(D2)" + memberName + "--Depth-Width table " + i,_equals));
      }
      nParent.Nodes.Add(dw);
      break;
    case "4":
      gt = "Cross Section DB";
      break;
  }

// Setting Text on the node already in nParent updates it in place; no second node is added.
gtn.Text = "Geometry Type: " + gt;
          
  // Head loss factors are written for every culvert after the geometry nodes, whatever its section
  // or geometry type.
  HLF_2_Tree(nParent, member.headLossFactors, 
             memberName); 

    //Add the resavoir node
  if(member.structureType == 2){
    // The same reservoir rule as for weirs: only structure type 2 gets this subtree.
    TreeNode res = ReservoirNode(memberName,
                               member.storageType,
                               member.applyXY,
                               member.coordXY,
                               member.initArea,
                               member.elevationData);

    nParent.Nodes.Add(res);
  }
  
//Add QH relation for positive flows
TreeNode qhrp = make_TreeNode("QH Relations-Positive", memberName + "--QHPos",_equals);
// Each QHP row must hold at least three values: depth, discharge and a flow-type code.
foreach(double[] qhr in member.QHP){
  // Convert.ToByte rounds the code to the nearest integer, so 2.0 maps to "Outlet C". A value
  // outside 0 to 255 throws OverflowException, and 5 to 255 leave the type text empty.
  byte type = Convert.ToByte(qhr[2]); string tmp = "";
  switch(type){
    case(0): tmp = "No Flow"; break; 
    case(1): tmp = "Inlet C"; break; 
    case(2): tmp = "Outlet C"; break;
    case(3): tmp = "Orifice"; break; 
    case(4): tmp = "Full"; break; 
  }
// The key ends with the converted depth rounded to _ParamRound digits. With a converted depth of
// 1.23456 and _ParamRound of 2 the suffix is "!1.23", so two rows that round alike get the same
// suffix.
qhrp.Nodes.Add(make_TreeNode("y = " + UnitConversion(qhr[0]) + 
                            ":| Qc: " + UnitConversion(qhr[1],2) + 
                            ", Type: " + tmp,
                            "(ND3) (D3) " + memberName + "--QHPos !" +
                            Math.Round(UnitConversion(qhr[0]), _ParamRound),_equals));
}

nParent.Nodes.Add(qhrp);


//Add QH relation for negative flows
TreeNode qhrn = make_TreeNode("QH Relations-Negative", memberName + "--QHNeg",_equals);
// Negative-flow rows follow the same layout and code mapping as the positive ones. They are keyed
// with "--QHNeg" instead of "--QHPos".
foreach(double[] qhr in member.QHN){
  byte type = Convert.ToByte(qhr[2]); string tmp = "";
  switch(type){
    case(0): tmp = "No Flow"; break; 
    case(1): tmp = "Inlet C"; break; 
    case(2): tmp = "Outlet C"; break;
    case(3): tmp = "Orifice"; break; 
    case(4): tmp = "Full"; break; 
  }
qhrn.Nodes.Add(make_TreeNode("y = " + UnitConversion(qhr[0]) + 
                            ":| Qc: " + UnitConversion(qhr[1],2) + 
                            ", Type: " + tmp,
                            "(ND3) (D3) " + memberName + "--QHNeg !" +
                            Math.Round(UnitConversion(qhr[0]), _ParamRound), _equals));
}

nParent.Nodes.Add(qhrn);


//Write the HP table
TreeNode hp = make_TreeNode("Hydraulic Parameters", memberName + "--HP",_equals);
// Each HP row needs at least four values: depth, area, radius and conveyance.
foreach(double[] Hp in member.HP ){
                                
// The row node key uses the rounded converted depth, while its three children below use the
// unrounded converted depth in their keys.
TreeNode hpr = make_TreeNode("y: " +
                            UnitConversion(Hp[0]),
                            "(T) (ND3) (D1) " + memberName + "--HP !" + 
                            Math.Round(UnitConversion(Hp[0]), _ParamRound),_equals);

// Area and conveyance pass an extra argument to UnitConversion, as the discharge values do, while
// radius uses the one-argument form.
hpr.Nodes.Add(make_TreeNode("Area: " + 
                            UnitConversion(Hp[1],1),
                            "(ND3) (D1) " + memberName + "--HP----Area !" + 
                            UnitConversion(Hp[0]),_equals));

hpr.Nodes.Add(make_TreeNode("Radius: " +
                            UnitConversion(Hp[2]),
                            "(ND3) (D1) " + memberName + "--HP----Radius !" +
                            UnitConversion(Hp[0]),_equals));

hpr.Nodes.Add(make_TreeNode("Conveyance: " + 
                           UnitConversion(Hp[3],2),
                           "(ND3) (D1) " + memberName + "--HP----Conveyance !" +
                           UnitConversion(Hp[0]),_equals));

hp.Nodes.Add(hpr);

}
nParent.Nodes.Add(hp);


//Write the OPF table
TreeNode opf = make_TreeNode("Orifice Positive Flow Coeff", memberName + "--OPF",_equals);
// Orifice coefficient rows are shown without any UnitConversion. Each key ends with the raw y/D
// value, for example "--OPF !0.5" for a row whose first value is 0.5.
foreach(double[] opfr in member.OPF ){

opf.Nodes.Add(make_TreeNode("y/D = " + opfr[0] +
                            ":| Coefficient: " + opfr[1],
                            "(ND) (D5) " + memberName + "--OPF !" + 
                            opfr[0],_equals));
}

nParent.Nodes.Add(opf);


//Write the ONF table
TreeNode onf = make_TreeNode("Orifice Negative Flow Coeff", memberName + "--ONF",_equals);
// The negative-flow coefficients use the same two-value row layout, keyed with "--ONF".
foreach(double[] opfr in member.ONF ){

onf.Nodes.Add(make_TreeNode("y/D = " + opfr[0] +
                            ":| Coefficient: " + opfr[1],
                            "(ND) (D5) " + memberName + "--ONF !" + 
                            opfr[0],_equals));
}

nParent.Nodes.Add(onf);


// As with the weir, the finished culvert subtree is attached to Parent only here and is also
// returned, so the caller can work on it directly.
Parent.Nodes.Add(nParent);


  return(nParent);
}
    }
}
