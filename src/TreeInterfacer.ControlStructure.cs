/*
 * Builds a Windows Forms TreeNode hierarchy for one MIKE11_ControlStructure record and attaches it
 * to a caller-supplied parent. The root is labelled with branch and converted chainage. Its
 * children hold the identifying fields, gate settings, gate-type-specific parameter groups, an
 * optional reservoir, and one subtree per logical statement covering LS parameters, operands,
 * control and target points, PID, iteration, control strategy and scaling. Child names share a
 * location string made from branch, label and rounded chainage, sometimes behind a type tag.
 * Statement subtrees read many parallel arrays on the record by the same statement index, and the
 * root joins the parent only once complete.
 */
using System;
using System.Windows.Forms;

namespace EvnoMex
{
    internal partial class TreeInterfacer
    {
        /// <summary>
        /// Writes to inputted TreeNode from the data structure MIKE11_ControlStructure.
        /// </summary>
        /// <param name="Parent">Node being added to</param>
        /// <param name="member">MIKE11_ControlStucture being read from.</param>
        /// <param name="prefix">Defines the type of structure and when neccessary the branch details</param>
        /// <returns>New node created (which has been added to the inputted TreeNode)</returns>
        public TreeNode write_MIKE11_Control_Struct_to_Tree(TreeNode Parent, MIKE11_ControlStructure member, String prefix)
        {

            // Basic Node Structure is as follows:
            // variable name: '(_xx)Prefix|location|NodeText--SubPrefix'
            // where xx is a string specifying the type of data that the node contains and hence will effect
            // the conversion used when the text is read.
            // currently recognised strings are:
            // DT : string
            // D1 : double that needs to be converted into local units using the LIT_UnitConversion.distUnit class
            // D2 : double that needs to be converted into local units using the LIT_UnitConversion.velUnit class
            // B1 : boolean

            double chainageConverted = UnitConversion(member.chainage, 0);
            // The chainage in this label and in the root node's name is the converted value
            // without rounding; only subNodeLocation below rounds it.
            String branchLabel = member.branchName + ", " + chainageConverted;  // i.e 'LAGOON, 3958.1234'
            // The root's name packs several fields into one string, each behind its own marker:
            // prefix after ' | ', branch after '--', label after '##', structureType after '%%'
            // and the converted chainage after ' !'. For prefix 'P', branch 'LAGOON', label 'G1',
            // structure type 0 and converted chainage 3958.1234 it reads '(NCS)(BS)(T1) |
            // P--LAGOON##G1%%0 !3958.1234'.
            TreeNode newNode = this.make_TreeNode(branchLabel,
                                                        "(NCS)(BS)(T1) | " + prefix + "--" + member.branchName + "##" + member.label + "%%" + member.structureType + " !" + chainageConverted,
                                                        _equals);

            // Every child and grandchild name starts with this string. With branch 'LAGOON', label
            // 'G1', converted chainage 3958.1234 and a _ChainRound of 2 it would be '|
            // LAGOON--G1--3958.12'. The root name, by contrast, keeps the unrounded chainage.
            String subNodeLocation = "| " + member.branchName + "--" + member.label + "--" + Math.Round(chainageConverted, _ChainRound); //used to label the prefix for child nodes

            // Child names follow the pattern location + '--' + field. The optional tag in front,
            // such as (DT) on the next line, marks the data kind, and the label entry has none.
            newNode.Nodes.Add(make_TreeNode("Label: " + member.label, subNodeLocation + "--Label", _equals));
            newNode.Nodes.Add(make_TreeNode("Topo ID: " + member.topoId, "(DT)" + subNodeLocation + "--TopoID", _equals));

            // structureType indexes this three-entry table directly, so it must be 0, 1 or 2; any
            // other value throws IndexOutOfRangeException before the gate entries are built. Value
            // 2 is also the one that later adds the reservoir subtree.
            String[] pos = { "Regular", "Side Structure", "Side Structure + Reservoir" };
            newNode.Nodes.Add(make_TreeNode("Structure Type: " + pos[member.structureType], subNodeLocation + "--StructType", _equals));

            // Structure Properties
            newNode.Nodes.Add(make_TreeNode("Horizontal Offset: " + UnitConversion(member.horizOffset, 0), "(D1)" + subNodeLocation + "--Horizontal Offset", _equals));
            // Horizontal offset and gate height both use conversion mode 0, the mode this method
            // also uses for chainages, widths and sill levels.
            newNode.Nodes.Add(make_TreeNode("Gate Height/Opening: " + UnitConversion(member.gateHeight, 0), "(D1)" + subNodeLocation + "--Gate Height/Opening", _equals));

            // Param_GateType is turned into its decimal string so the switch below can both test
            // it and overwrite it with a readable name. The numeric Param_GateType is still what
            // the radial, sluice and head-loss branches test further down.
            String gateType = member.Param_GateType.ToString();
            // The gate type node is created with placeholder text and added now so that it sits
            // before 'No. of Gates' in the child order. Its real text is only known after the
            // switch below renames gateType, and it is assigned once that switch ends.
            TreeNode gateNode = make_TreeNode("text", subNodeLocation + "--GateType", _equals);
            newNode.Nodes.Add(gateNode);

            // The gate count is shown as stored, with no unit conversion and no type tag.
            newNode.Nodes.Add(make_TreeNode("No. of Gates: " + member.Param_NoGates, subNodeLocation + "--NumGates", _equals));

            // Cases 0, 1, 3 and 4 share the width and sill entries, and case 2 adds nothing. Any
            // other code falls to default and leaves gateType as the raw digits, so an unknown
            // code 7 is shown as 'Gate Type: 7'.
            switch (gateType)
            {
                case ("0"):     // Overflow or Sluice (orifice) or Radial or Underflow Gate
                case ("1"):
                case ("3"):
                case ("4"):
                    {
                        // Within the shared block only code 1 gets the Underflow CC entry. It is
                        // inserted before the width and sill entries, so it appears directly after
                        // the gate count.
                        if (gateType.Equals("1"))
                        {
                            gateType = "Underflow";
                            newNode.Nodes.Add(make_TreeNode("Underflow CC: " + UnitConversion(member.Param_UnderflowCC, 0), "(D1)" + subNodeLocation + "--Underflow CC", _equals));
                        }
                        else
                        {
                            // Codes 0 and 3 get their names directly. The final else can only be
                            // code 4, because the enclosing case list admits only 0, 1, 3 and 4.
                            if (gateType.Equals("0"))
                                gateType = "Overflow";
                            else if (gateType.Equals("3"))
                                gateType = "Radial";
                            else
                                gateType = "Sluice";
                        }
                        // Width and sill level follow the gate-specific entry for every gated type
                        // and are both converted with mode 0. A discharge-dependent gate, code 2,
                        // gets neither.
                        newNode.Nodes.Add(make_TreeNode("Gate Width: " + UnitConversion(member.Param_GateWidth, 0), "(D1)" + subNodeLocation + "--Gate Width", _equals));
                        newNode.Nodes.Add(make_TreeNode("Sill Level: " + UnitConversion(member.Param_SillLevel, 0), "(D1)" + subNodeLocation + "--Sill Level", _equals));

                        break;
                    }
                case ("2"):     // Discharge dependent
                    {
                        gateType = "Discharge"; // it doesn't have any parameters.
                        break;
                    }
                default:
                    break;
            }
            // By now gateType holds a name for codes 0 to 4, or the original digits for anything
            // else. The node was already placed, so only its text changes here.
            gateNode.Text = "Gate Type: " + gateType;

            byte valueConversionType = 0;   // defines the mode used to change value parameters:
            // for Maximum Speed it's a velocity
            // for Initial Value it's discharge in Qing gates and elevation or nothing in other cases
            // for Maximum Value it's discharge in Qing gates and elevation or nothing in other cases
            if (gateType == "Discharge")
                valueConversionType = 2;

            // Only a discharge-dependent gate switches the mode to 2; every other gate type,
            // including unknown codes, leaves it at 0. Max speed is always added, while the
            // initial and max values below are added only when their Ok flags are set, and all
            // three use the same mode.
            newNode.Nodes.Add(make_TreeNode("Max Speed: " + UnitConversion(member.Param_MaxSpeed, valueConversionType), "(D1)" + subNodeLocation + "--Max Speed", _equals));

            if (member.Param_OkInitialValue) // write these lines only if they are true
                newNode.Nodes.Add(make_TreeNode("Initial Value: " + UnitConversion(member.Param_InitialValue, valueConversionType), "(D1)" + subNodeLocation + "--Initial Value", _equals));

            if (member.Param_OkMaxValue) // write these lines only if they are true
                newNode.Nodes.Add(make_TreeNode("Max Value: " + UnitConversion(member.Param_MaxValue, valueConversionType), "(D1)" + subNodeLocation + "--Max Value", _equals));


            // The three branches below test the numeric Param_GateType, not the renamed gateType
            // string. Code 3 builds the radial parameter group, code 4 builds the sluice formula
            // group with its own gate height, and only codes 0, 1 or 2 reach the head-loss
            // factors.
            if (member.Param_GateType == 3) // it's a radial gate
            {
                TreeNode radialGate = make_TreeNode("Radial Gate Parameters", subNodeLocation + "--Radial Params", _equals);
                // radialGateParam is read for its full length but labelled from this eight-entry
                // table, so it must hold at most eight values. Fewer values simply produce fewer
                // child nodes.
                String[] radialParamName = { "Tune Factor: ", "Height: ", "Radius: ", "Trunnion: ", "Weir coeff: ", "Weir exp.: ", "Tran. Bottom: ", "Tran. Depth: " };
                for (int iii = 0; iii < member.radialGateParam.Length; iii++)
                {
                    double x = member.radialGateParam[iii];
                    //special case for index 1,2,3,6,7
                    if (iii == 1 || iii == 2 || iii == 3 || iii == 6 || iii == 7)
                    {
                        // Entries 1, 2, 3, 6 and 7 go through conversion mode 0, while entries 0,
                        // 4 and 5 are shown as stored. A stored value of 1.7 at index 4 therefore
                        // appears unchanged as 'Weir coeff: 1.7'.
                        x = UnitConversion(x, 0);
                    }

                    // The node name reuses the label text, so index 1 gets a name ending in
                    // '--Radial Height: ', including the colon and the trailing space.
                    radialGate.Nodes.Add(make_TreeNode(radialParamName[iii] + x, "(D1)" + subNodeLocation + "--Radial " + radialParamName[iii], _equals));
                }
                newNode.Nodes.Add(radialGate);
            }
            else if (member.Param_GateType == 4) // it's a sluice gate
            {
                // A sluice gate shows its own Gate Height entry, converted with mode 0, separate
                // from the general 'Gate Height/Opening' entry added earlier.
                newNode.Nodes.Add(make_TreeNode("Gate Height: " + UnitConversion(member.Param_GateHeight, 0), "(D1)" + subNodeLocation + "--Gate Height", _equals));

                // The sluice group is a separate child node that holds the formula entries. It is
                // attached after the sluice gate height.
                TreeNode sluiceFormula = make_TreeNode("Sluice Formula Parameters", subNodeLocation + "--Sluice Params", _equals);
                // There are 13 labels, and the loop below runs over them, so kissimeeGateParam
                // must hold at least 13 values.
                String[] kiss = { "CS when h/G0 >= High Limit: ", "CF when h/G0 >= High Limit: ", "US when h/G0 >= High Limit: ", 
                                    "CS when h/G0 >= Low Limit: ", "CF when h/G0 >= Low Limit: ", "US when h/G0 >= Low Limit: ", 
                                    "CS Coef. a: ", "CF Coef. a: ", "US Coef. a: ", "UF Coef. a: ",
                                    "CS EXP. b: ", "CF EXP. b: ", "US EXP. b: " };
                // The loop runs over the thirteen labels, not over kissimeeGateParam, so any extra
                // values in the array are ignored. None of the thirteen values is unit-converted.
                for (int iii = 0; iii < kiss.Length; iii++)
                {
                    // These names join the location and label with two spaces and 'Sluice ', for
                    // example '(D1)| LAGOON--G1--3958.12  Sluice CS Coef. a: '.
                    sluiceFormula.Nodes.Add(make_TreeNode(kiss[iii] + member.kissimeeGateParam[iii], "(D1)" + subNodeLocation + "  Sluice " + kiss[iii], _equals));
                }
                newNode.Nodes.Add(sluiceFormula);
            }
            else // Head-Discharge and Gated Weirs - Overflow, Underflow, Radial, and Sluice
            {
                // Every code other than 3 and 4 reaches this branch, but only codes 0, 1 and 2 get
                // head-loss factors. An unknown code such as 5 adds nothing here.
                if (member.Param_GateType == 0 || member.Param_GateType == 1 || member.Param_GateType == 2)
                {
                    // HLF_2_Tree receives the structure node itself and the shared location
                    // string, so its entries sit directly under the structure alongside the gate
                    // entries.
                    HLF_2_Tree(newNode, member.headLossFactors, subNodeLocation);
                }
            }
            // A reservoir subtree is added only for structure type 2, the 'Side Structure +
            // Reservoir' entry of the pos table. It comes after all gate-related children.
            if (member.structureType == 2)
            {
                // ReservoirNode is passed the location string and the six reservoir fields of the
                // record, and the node it returns is attached here.
                TreeNode reservoir = ReservoirNode(subNodeLocation, member.storageType, member.applyXY, member.coordXY, member.initArea, member.elevationData);
                newNode.Nodes.Add(reservoir);
            }

            //------------------------------------ Control Logic ------------------------------------------

            if (member.LS_param != null)
            { //do only if LS_param exists
              //for each logical statement
                for (int iii = 0; iii < member.LS_param.Count; iii++)
                {
                    // Each index iii of LS_param is one logical statement, and the same iii
                    // selects the matching entry in LOD, LOS, LOSumm, LOSummD, LOSummS,
                    // controlPTS, controlPTD, ctrSUM, ctrSUMD, ctrSUMS, ctrTSS, ctrTSD, targetPTS,
                    // targetPTD, tarSUM, tarSUMD, tarSUMS, pidVar, iter, contStratTable, scaleD,
                    // scaleS, sclSUMD and sclSUMS. Each of these arrays must hold at least
                    // LS_param.Count entries wherever its branch is reached. The visible number is
                    // one-based, so iii 0 shows as 'Logical Statement 1'.
                    TreeNode logicalstatement = this.make_TreeNode("Logical Statement " + (iii + 1),
                                                                    subNodeLocation + "--logicalstatement " + iii,
                                                                    _equals);

                    // Statement-level names end in a field tag plus the statement index, such as
                    // '--LSparam 0', which keeps them apart between statements under the same
                    // structure.
                    TreeNode LSparam = this.make_TreeNode("LS Parameters:", subNodeLocation + "--LSparam " + iii, _equals);

                    // Each row of LS_param is positional: 0 priority, 1 calculation mode, 2
                    // control type, 3 target type, 4 value. The switch has no case beyond 4, so a
                    // longer row would leave x empty and the '|' split below would fail; rows must
                    // hold at most five values.
                    for (int job = 0; job < member.LS_param[iii].Length; job++)
                    {
                        String x = "";

                        switch (job) // detect jobs based on location
                        {
                            // Each case writes 'visible text|name suffix' into x so that a single
                            // add below can split it at '|'. For priority 3, x becomes 'Priority:
                            // 3|--priority '.
                            case 0: //priority
                                x = "Priority: " + member.LS_param[iii][job] + "|--priority ";
                                break;
                            case 1: //calc mode string
                                x = "Calculation Mode: ";
                                String[] calcmode = { "Tabulated", "PID operation", "Momentum Equation", "Iterative Solution", 
                                                        "Fully Open", "Close", "Unchanged", "Change with", "Set equal to", "Tabulated 2D"};
                                // The stored double is converted to an int and used as an index,
                                // so the calculation mode must be 0 to 9. A stored 1.0 gives
                                // 'Calculation Mode: PID operation'.
                                x += calcmode[Convert.ToInt32(member.LS_param[iii][job])] + "|--CalcMode ";
                                break;
                            case 2: //control type string
                                x = "Control Type: ";
                                String[] controlTypes = { "H", "dH", "Q", "dQ", "abs(Q)", "Q Structure", "Sum Q", "V", "Gate Level",
                                                    "Acc. Vol", "Time", "Minute of Hour", "Hour of Day", "Day of Week",  "Day of Month",
                                                    "Month of Year", "Year", "Time After Start", "Concentration", "Hups", "Hdws", "Qups", "Qdws",
                                                    "Vol", "Vol Ups", "Vol Dws", "Branch Vol", "Depth", "Area", "Depth Ups", "Depth Dws", 
                                                    "Area Ups", "Area Dws", "This Gate dH", "This Gate Q Structure", "This Gate Gate Level", "Day of Year"};
                                // Control type indexes the 37-entry controlTypes table, so it must
                                // be 0 to 36. The same stored value is read again later to choose
                                // the control point layout.
                                x += controlTypes[Convert.ToInt32(member.LS_param[iii][job])] + "|--ContMode ";
                                break;
                            case 3: //target type string
                                x = "Target Type: ";
                                String[] targetTypes = { "H", "dH", "Q", "dQ", "abs(Q)", "Q Structure", "Sum Q", "V", "Gate Level",
                                                "Concentration", "Hups", "Hdws", "Qups", "Qdws", "Vol", "Vol Ups", "Vol Dws", "Branch Vol", "Depth", 
                                                "Area", "Depth Ups", "Depth Dws", "Area Ups", "Area Dws", "This Gate dH", "This Gate Q Structure", "This Gate Gate Level" };
                                // Target type indexes the 27-entry targetTypes table, so it must
                                // be 0 to 26. This text keeps a space before the '|', so the
                                // visible string ends in a space. The value is read again later to
                                // choose the target point layout.
                                x += targetTypes[Convert.ToInt32(member.LS_param[iii][job])] + " |--TargMode ";
                                break;
                            case 4: //value
                                // Only the value entry is unit-converted, with mode 0; priority
                                // and the three type codes are shown as stored or as table names.
                                x = "Value: " + UnitConversion(member.LS_param[iii][job], 0) + "|--Value ";
                                break;
                        }

                        // The split passes the part before '|' as the first argument, and the part
                        // after it plus the statement index as the name suffix. '|--priority '
                        // with iii 0 therefore gives the name '| LAGOON--G1--3958.12--priority 0'.
                        // None of these names carries a type tag.
                        LSparam.Nodes.Add(make_TreeNode(x.Substring(0, x.IndexOf("|")),
                                                            subNodeLocation + x.Substring(x.IndexOf("|") + 1) + iii,
                                                            _equals));
                    }

                    // The LS parameters are always the first child of a statement. They are
                    // followed by operands, control point, target point, PID, iteration, control
                    // strategy and scaling groups, in that order, when each is present.
                    logicalstatement.Nodes.Add(LSparam);

                    // Only the first operand row is tested. Once it is present every row in
                    // LOD[iii] is read, so all the rows must be non-null. When it is null the
                    // statement gets no operand group at all.
                    if (member.LOD[iii][0] != null)
                    {
                        // Operand names are built from LO.Name rather than from the location
                        // string, so each one starts with the location followed by
                        // '--logicaloper0' and then its own suffix.
                        TreeNode LO = this.make_TreeNode("Logical Operands", subNodeLocation + "--logicaloper" + iii, _equals);
                        // add all the logical operand data
                        String[] paramObs = { "H", "dH", "Q", "dQ", "abs(Q)", "Q Structure", "Sum Q", "V", "Gate Level",
                                                "Acc. Volume", "Min of Hour", "Hour of Day", "Day of Week", "Day of Month",
                                                "Month of Year", "Year", "Concentration", "TS-Scalar", "Loop Number", "TSLGLC", "TOF",
                                                "Hups", "Hdws", "Qups", "Qdws", "Volume", "VolUps", "VolDws", "BranchVol",
                                                "Depth", "Area", "DepthUps", "Depth Dws", "AreaUps", "AreaDws",
                                                "ThisGate dH", "ThisGate Q Structure", "ThisGate GateLevel", "ThisGate TSLGLC", "Day of Year"};
                        //for each operand
                        for (int jjj = 0; jjj < member.LOD[iii].Length; jjj++)
                        {
                            // Each LOD row is positional: index 0 operand type, 2 and 6 chainages,
                            // 4 component number, 7 sign, 8 time-series flag, 9 value, 13 operator
                            // type, 14 and 15 period start and end, 16 and 17 apply-to mode and
                            // threshold, 18 reset flag, 19 phase shift. The parallel LOS row holds
                            // strings at 1, 3, 5, 10 and 11.
                            TreeNode operand = this.make_TreeNode("Logical Operand " + (jjj + 1),
                                                                    LO.Name + "--looper " + jjj,
                                                                    _equals);

                            // operandIndex indexes the forty-entry paramObs table, so it must be 0
                            // to 39. It also decides which operator, branch and value entries
                            // follow.
                            int operandIndex = Convert.ToInt32(member.LOD[iii][jjj][0]);

                            // Only certain LO's have a special period to them
                            // for example MAX min etc. with sum you don't use them!
                            if (operandIndex >= 0 && operandIndex <= 8
                                || operandIndex == 16
                                || operandIndex >= 21 && operandIndex <= 37)
                            {
                                // The enclosing test groups by operator precedence as (0 to 8) or
                                // 16 or (21 to 37), so operand types 9 to 15, 17 to 20, 38 and 39
                                // never get an operator node. Within those groups, an operator
                                // type of 0 also means no operator node.
                                if (member.LOD[iii][jjj][13] != 0)
                                {


                                    // Operator type indexes this eight-entry table. Type 0 is
                                    // excluded by the test above, so only 1 to 7 are shown, and 7
                                    // is the one that later drops the period end time.
                                    String[] name = { "None", "Maximum", "Minimum", "Average", "Accumulated", "Difference", "Time derivative", "Previous" };

                                    TreeNode operatorNode = this.make_TreeNode("Operator", LO.Name + "--LOoperator--" + jjj, _equals);
                                    // Operator child names reuse LO.Name plus the operand index,
                                    // such as '--LOoperand 0' for the type entry.
                                    operatorNode.Nodes.Add(this.make_TreeNode("Type: " + name[Convert.ToInt32(member.LOD[iii][jjj][13])],
                                                                    LO.Name + "--LOoperand " + jjj,
                                                                    _equals));
                                    //only if operator type is condition dependent... (3 or 4)
                                    if (member.LOD[iii][jjj][13] == 3 || member.LOD[iii][jjj][13] == 4)
                                    {
                                        // Apply-to mode 0 adds only 'Apply to All Values'. Modes 1
                                        // to 4 append the threshold from index 17, converted
                                        // according to the operand type. For operand type 2 with
                                        // mode 2 and threshold t, the entry reads 'Apply to Values
                                        // >= ' followed by UnitConversion(t, 2).
                                        String[] a = { "All Values", "Values > ", "Values >= ", "Values < ", "Values <= " };
                                        // The threshold branches are tested in order. Types 2 to
                                        // 6, 23 to 28 and 36 use mode 2; 30, 33 and 34 use mode 1;
                                        // 16 is shown unconverted; every other operand type that
                                        // can have an operator, such as 0 or 21, uses mode 0.
                                        if (member.LOD[iii][jjj][16] == 0)
                                            operatorNode.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.LOD[iii][jjj][16])],
                                                                                LO.Name + "--LOapplyto " + jjj,
                                                                                _equals));
                                        //checks to see which element it is and uses the appropriate conversion
                                        else if ((operandIndex >= 2 && operandIndex <= 6)
                                            || (operandIndex >= 23 && operandIndex <= 28)
                                            || operandIndex == 36)
                                            operatorNode.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.LOD[iii][jjj][16])] + UnitConversion(member.LOD[iii][jjj][17], 2),
                                                                                LO.Name + "--LOapplyto " + jjj,
                                                                                _equals));
                                        else if (operandIndex == 30 || operandIndex == 33 || operandIndex == 34) //if depth or area related
                                            operatorNode.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.LOD[iii][jjj][16])] + UnitConversion(member.LOD[iii][jjj][17], 1),
                                                                                LO.Name + "--LOapplyto " + jjj,
                                                                                _equals));
                                        else if (operandIndex == 16)// if related to concentration - no conversion
                                            operatorNode.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.LOD[iii][jjj][16])] + member.LOD[iii][jjj][17],
                                                                                LO.Name + "--LOapplyto " + jjj,
                                                                                _equals));
                                        else //its a normal height
                                            operatorNode.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.LOD[iii][jjj][16])] + UnitConversion(member.LOD[iii][jjj][17], 0),
                                                                                LO.Name + "--LOapplyto " + jjj,
                                                                                _equals));
                                    }

                                    // Period start, at index 14, is always added for an operator
                                    // and is shown without conversion. Period end, at index 15, is
                                    // skipped only for operator type 7.
                                    operatorNode.Nodes.Add(this.make_TreeNode("Period Start Time: " + member.LOD[iii][jjj][14],
                                                                        LO.Name + "--LOPeriod1 " + jjj,
                                                                        _equals));
                                    //only if operator type 7 is no carry over...
                                    if (member.LOD[iii][jjj][13] != 7)
                                        operatorNode.Nodes.Add(this.make_TreeNode("Period End Time: " + member.LOD[iii][jjj][15],
                                                                            LO.Name + "--LOPeriod2 " + jjj,
                                                                            _equals));

                                    // The reset entry needs both a condition-dependent operator
                                    // type (3 or 4) and a value of 1 at index 18. Any other value
                                    // at 18 adds nothing.
                                    if ((member.LOD[iii][jjj][13] == 3 || member.LOD[iii][jjj][13] == 4) && member.LOD[iii][jjj][18] == 1)
                                        operatorNode.Nodes.Add(this.make_TreeNode("Rest at each time step",
                                                                            LO.Name + "--LOreset? " + jjj,
                                                                            _equals));

                                    // The operator node is attached before the LO Type entry, so
                                    // an operand with an operator lists it first, followed by the
                                    // type, location, sign and value entries.
                                    operand.Nodes.Add(operatorNode);
                                }
                            }

                            // paramObs shares many positions with controlTypes but not all of
                            // them: position 10 here is 'Min of Hour' and 20 is 'TOF'. The two
                            // tables are therefore not interchangeable.
                            operand.Nodes.Add(this.make_TreeNode("LO Type: " + paramObs[operandIndex],
                                                                    LO.Name + "--LOType " + jjj,
                                                                    _equals));
                            // branch 1
                            switch (operandIndex)
                            {
                                // Types in this first list add the first branch, from LOS index 1,
                                // and the first chainage, from LOD index 2 converted with mode 0.
                                // The second list adds no location entries, and between the two
                                // lists every code from 0 to 39 is covered.
                                case 0:
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                case 7:
                                case 8:
                                case 9:
                                case 16:
                                case 19:
                                case 25:
                                case 28:
                                case 29:
                                case 30:
                                    operand.Nodes.Add(this.make_TreeNode("Branch LO1: " + member.LOS[iii][jjj][1],
                                                                            LO.Name + "--LOBr1 " + jjj,
                                                                            _equals));
                                    // Types 1 and 3 add a second branch from LOS index 5. Types 1,
                                    // 3 and 28 add a second chainage from LOD index 6, so type 28
                                    // shows a second chainage without a second branch. Types 5, 8
                                    // and 19 add a name from LOS index 3 under the '--LOBr2'
                                    // suffix, which never clashes with a second branch because
                                    // those types never get one. Type 16 adds a component number
                                    // from LOD index 4 instead.
                                    operand.Nodes.Add(this.make_TreeNode("Chainage LO1: " + UnitConversion(member.LOD[iii][jjj][2], 0),
                                                                            LO.Name + "--LOCh1 " + jjj,
                                                                            _equals));
                                    //branch 2 ( conv, diff or headloss )
                                    if (operandIndex == 1 || operandIndex == 3)
                                        operand.Nodes.Add(this.make_TreeNode("Branch LO2: " + member.LOS[iii][jjj][5],
                                                                                LO.Name + "--LOBr2 " + jjj,
                                                                                _equals));
                                    //chainage conv, diff and headloss
                                    if (operandIndex == 1 || operandIndex == 3 || operandIndex == 28)
                                        operand.Nodes.Add(this.make_TreeNode("Chainage LO2: " + UnitConversion(member.LOD[iii][jjj][6], 0),
                                                                                LO.Name + "--LOCh2 " + jjj,
                                                                                _equals));
                                    //name conv and diff
                                    if (operandIndex == 5 || operandIndex == 8 || operandIndex == 19)
                                        operand.Nodes.Add(this.make_TreeNode("Name LO2: " + member.LOS[iii][jjj][3],
                                                                                LO.Name + "--LOBr2 " + jjj,
                                                                                _equals));
                                    //headloss
                                    else if (operandIndex == 16)
                                        operand.Nodes.Add(this.make_TreeNode("Comp No.: " + member.LOD[iii][jjj][4],
                                                                                LO.Name + "--LOCmpNo " + jjj,
                                                                                _equals));
                                    break;
                                //break stats - no dependencies for these
                                case 6: //sum
                                // These types carry no location of their own, so nothing is added
                                // for them.
                                case 10: //min of hour
                                case 11: //hour of day
                                case 12: //day of week
                                case 13:  //day of mon
                                case 14: //month of year
                                case 15: //year
                                case 17: //ts-scalar
                                case 18: //loop number
                                case 20: //tof
                                case 21: //hups
                                case 22: //hdws
                                case 23://qups
                                case 24: //qdws
                                case 26: //volups
                                case 27: //voldws
                                case 31: //depthups
                                case 32: //depthdws
                                case 33: //areaups
                                case 34://areadws
                                case 35: //this gate dH
                                case 36: //this gate q structure
                                case 37: //this gate gate level
                                case 38: //this gate tslglc
                                case 39: //day of year
                                    break;
                            }

                            //operator (sign used between branch and value)
                            String[] sign = { "<", "<=", ">", ">=", "=", "<>" };
                            // The sign comes from LOD index 7 and indexes a six-entry table, so it
                            // must be 0 to 5. A stored 3 reads 'Sign: >='.
                            operand.Nodes.Add(this.make_TreeNode("Sign: " + sign[Convert.ToInt32(member.LOD[iii][jjj][7])],
                                                                    LO.Name + "--LOsign " + jjj,
                                                                    _equals));

                            //value
                            switch (operandIndex)
                            {
                                // Operand type 20 gets neither a plain value nor time-series
                                // entries.
                                case 20:  //tof
                                    break;
                                default:
                                    // Type 17 is always treated as a time series, whatever LOD
                                    // index 8 holds. Every other type is a time series only when
                                    // index 8 converts to 1.
                                    bool valueIsTS = false;
                                    if (operandIndex == 17)
                                    {
                                        valueIsTS = true;
                                    }
                                    else
                                    {
                                        valueIsTS = (Convert.ToInt32(member.LOD[iii][jjj][8]) == 1);
                                    }

                                    if (valueIsTS)
                                    {   // value is in fact a time series...
                                        // A time-series value shows the file and item strings from
                                        // LOS indices 10 and 11 and the phase shift from LOD index
                                        // 19, none of them converted, in place of a plain value.
                                        operand.Nodes.Add(make_TreeNode("Time Series File: " + member.LOS[iii][jjj][10],
                                                                        LO.Name + "--LOTSF " + jjj,
                                                                        _equals));
                                        operand.Nodes.Add(make_TreeNode("Time Series Item: " + member.LOS[iii][jjj][11],
                                                                        LO.Name + "--LOTSI" + jjj,
                                                                        _equals));
                                        operand.Nodes.Add(make_TreeNode("Phase Shift: " + member.LOD[iii][jjj][19],
                                                                        LO.Name + "--LOPS " + jjj,
                                                                        _equals));
                                    }
                                    else
                                    {
                                        // normal value...check to see if it is a height, discharge, velocity, depth, area or dimensionless
                                        switch (operandIndex)
                                        {
                                            // Plain values from LOD index 9 are converted by
                                            // operand type. Types 10 to 19, 38 and 39 are shown as
                                            // stored; 30, 33 and 34 use mode 1; 2 to 6, 9, 23 to
                                            // 28 and 36 use mode 2; and the rest (0, 1, 7, 8, 21,
                                            // 22, 29, 31, 32, 35, 37) fall to mode 0. Every value
                                            // node uses the '--LOV' suffix.
                                            case (38):
                                            case (39):
                                            case (10):
                                            case (11):
                                            case (12):
                                            case (13):
                                            case (14):
                                            case (15):
                                            case (16):
                                            case (17):
                                            case (18):
                                            case (19):
                                                operand.Nodes.Add(make_TreeNode("Value: " + member.LOD[iii][jjj][9],
                                                                                    LO.Name + "--LOV " + jjj,
                                                                                    _equals));
                                                break;
                                            case (30):
                                            case (33):
                                            case (34):
                                                operand.Nodes.Add(make_TreeNode("Value: " + UnitConversion(member.LOD[iii][jjj][9], 1),
                                                                                    LO.Name + "--LOV " + jjj,
                                                                                    _equals));
                                                break;
                                            case (2):
                                            case (3):
                                            case (4):
                                            case (5):
                                            case (6):
                                            case (9):
                                            case (23):
                                            case (24):
                                            case (25):
                                            case (26):
                                            case (27):
                                            case (28):
                                            case (36):
                                                operand.Nodes.Add(make_TreeNode("Value: " + UnitConversion(member.LOD[iii][jjj][9], 2),
                                                                                    LO.Name + "--LOV " + jjj,
                                                                                    _equals));
                                                break;
                                            default:
                                                operand.Nodes.Add(make_TreeNode("Value: " + UnitConversion(member.LOD[iii][jjj][9], 0),
                                                                                    LO.Name + "--LOV " + jjj,
                                                                                    _equals));
                                                break;
                                        }
                                    }
                                    break;
                            }
                            //if operand is SUM need to add 1 childnode off operand

                            if (operandIndex == 6)
                            {
                                // there isn't a min since it is auto min 0
                                TreeNode sumrule = this.make_TreeNode("LO Summation Rule " + (jjj + 1),
                                                                        LO.Name + "--LOsum " + jjj,
                                                                        _equals);
                                // A sum operand, type 6, gets an extra rule node. LOSumm[iii][jjj]
                                // holds the apply-to mode at 0 and the threshold at 1, and the
                                // threshold is shown, converted with mode 2, only when the mode is
                                // not 0.
                                String[] a = { "All Values", "Values > ", "Values >= ", "Values < ", "Values <= " };

                                if (member.LOSumm[iii][jjj][0] == 0)
                                    sumrule.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.LOSumm[iii][jjj][0])],
                                                                            LO.Name + "--LOsumapplyto " + jjj,
                                                                            _equals));
                                else
                                    sumrule.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.LOSumm[iii][jjj][0])] + UnitConversion(member.LOSumm[iii][jjj][1], 2),
                                                                            LO.Name + "--LOsumapplyto " + jjj,
                                                                            _equals));
                                // The rule node is attached before the individual summation terms,
                                // so it is the first of the sum-related children under the
                                // operand.
                                operand.Nodes.Add(sumrule);

                                // LOSummD[iii] may be null, in which case the rule stands alone.
                                // Otherwise every operand index jjj that reaches here must have an
                                // entry in LOSummD[iii], and null terms inside it are skipped one
                                // by one.
                                if (member.LOSummD[iii] != null)
                                {
                                    for (int i = 0; i < member.LOSummD[iii][jjj].Length; i++)
                                    {
                                        if (member.LOSummD[iii][jjj][i] != null)
                                        {
                                            // Summation terms are numbered from 1 and added
                                            // straight under the operand, after the rule. Their
                                            // names carry only the term index i, such as
                                            // '--losumdata 0'.
                                            TreeNode sum = this.make_TreeNode("LO Summation " + (i + 1),
                                                                                    LO.Name + "--losumdata " + i,
                                                                                    _equals);
                                            // Each LOSummD term is positional: 0 factor, 1 term
                                            // type, 3 chainage, 8 phase shift. The matching
                                            // LOSummS term holds the branch at 2, the structure
                                            // name at 4, the time-series file at 5 and the item at
                                            // 6.
                                            sum.Nodes.Add(this.make_TreeNode("Factor: " + member.LOSummD[iii][jjj][i][0],
                                                                                    LO.Name + "--losumfactor " + i,
                                                                                    _equals));
                                            String[] stype = { "Discharge in grid point", "Structure Discharge", "Q upstream", "Q downstream", "This Gate Q Structure", "Q(t)" };
                                            // The term type indexes the six-entry stype table, so
                                            // it must be 0 to 5. The same value then selects which
                                            // detail entries follow.
                                            sum.Nodes.Add(this.make_TreeNode("Type: " + stype[Convert.ToInt32(member.LOSummD[iii][jjj][i][1])],
                                                                                LO.Name + "--losumtype " + i,
                                                                                _equals));
                                            //Types 2,3,4 is upstream, downstream and this gate - so no branch names or chainages necessary
                                            //types 1,2 is discharge from grid point and structure Q - need branch name, chainages and possibly structure names
                                            //type 5 is TS - need time series info
                                            // node order is changed so that some details will be under discharge from grid etc.

                                            switch (Convert.ToInt32(member.LOSummD[iii][jjj][i][1]))
                                            {
                                                case 2:  // Qups
                                                case 3:  // Qdws
                                                case 4:  // this gate Q
                                                    break;
                                                case 0:  // Q in grid
                                                case 1:  // Qstrucutre
                                                    sum.Nodes.Add(this.make_TreeNode("Branch: " + member.LOSummS[iii][jjj][i][2],
                                                                                        LO.Name + "--losumbr " + i,
                                                                                        _equals));
                                                    sum.Nodes.Add(this.make_TreeNode("Chainage: " + UnitConversion(member.LOSummD[iii][jjj][i][3], 0),
                                                                                        LO.Name + "--losumch " + i,
                                                                                        _equals));
                                                    // Only type 1 reaches the structure-name entry. A
                                                    // grid-point term, type 0, stops after the chainage
                                                    // and so shows Factor, Type, Branch and Chainage
                                                    // only.
                                                    if (Convert.ToInt32(member.LOSummD[iii][jjj][i][1]) == 1) // if it is a structure name as well
                                                        sum.Nodes.Add(this.make_TreeNode("Structure Name: " + member.LOSummS[iii][jjj][i][4],
                                                                                            LO.Name + "--losumstructname " + i,
                                                                                            _equals));
                                                    break;
                                                case 5:  // ts
                                                    sum.Nodes.Add(this.make_TreeNode("Time Series File: " + member.LOSummS[iii][jjj][i][5],
                                                                                        LO.Name + "--losumtsf " + i,
                                                                                        _equals));
                                                    sum.Nodes.Add(this.make_TreeNode("Time Series Item: " + member.LOSummS[iii][jjj][i][6],
                                                                                        LO.Name + "--losumtsi " + i,
                                                                                        _equals));
                                                    sum.Nodes.Add(this.make_TreeNode("Phase Shift: " + member.LOSummD[iii][jjj][i][8],
                                                                                        LO.Name + "--losumps " + i,
                                                                                        _equals));
                                                    break;
                                            }


                                            // Terms are attached even when they have only a factor
                                            // and a type, so a type 4 term appears as a node with
                                            // two children.
                                            operand.Nodes.Add(sum);
                                        }
                                    }
                                }
                            }
                            // Each operand is attached to LO after all its children are built, in
                            // the order of LOD[iii].
                            LO.Nodes.Add(operand);
                        }

                        // The operand group is attached only inside the null check above, so a
                        // statement without a first operand row has no 'Logical Operands' child.
                        logicalstatement.Nodes.Add(LO);
                    }

                    // Control point data is always added to a statement. When the control type
                    // selects no entries and no operator exists, this node has no children.
                    TreeNode CPT = this.make_TreeNode("Control Point Data:",
                                                        subNodeLocation + "--controlpoint " + iii,
                                                        _equals);

                    // Element 2 of LS_param is the control type, which indexes the controlTypes
                    // table, so the case numbers here follow that table's positions.
                    int type = Convert.ToInt32(member.LS_param[iii][2]);


                    // The first case list reads controlPTS and controlPTD at fixed positions:
                    // branch at controlPTS 0, chainage at controlPTD 1, second branch at
                    // controlPTS 4, second chainage at controlPTD 5, name at controlPTS 2 and
                    // component number at controlPTD 3. Case 6 builds a summation, case 10 a time
                    // series, and any other control type adds no location entries.
                    switch (type)
                    { //dependent on control type
                        case 0:  // H
                        case 1:  // dH
                        case 2:  // Q
                        case 3: // dQ
                        case 4: // abs(Q)
                        case 5:  // Q Structure
                        case 7: // V
                        case 8: // Gate Lv
                        case 9: // PC
                        case 14: // TOF
                        case 17: // toup
                        case 18:// center
                        case 19: //hups
                        case 20:// hdws
                        case 21: //qups
                        case 22: // qdws
                        case 23: // vol
                        case 24: //volups
                        case 25: //voldws
                        case 26://branchvol
                            CPT.Nodes.Add(this.make_TreeNode("Branch, Control Point 1: " + member.controlPTS[iii][0],
                                                                subNodeLocation + "--CtrBrP1 " + iii,
                                                                _equals));
                            CPT.Nodes.Add(this.make_TreeNode("Chainage, Control Point 1: " + UnitConversion(member.controlPTD[iii][1], 0),
                                                                "(D1)" + subNodeLocation + "--CtrChP1 " + iii,
                                                                _equals));
                            // Only control types 1 and 3 get a second branch, while types 1, 3 and
                            // 17 get a second chainage. Type 17 therefore shows a second chainage
                            // with no second branch.
                            if (type == 1 || type == 3) // add the control point 2
                                CPT.Nodes.Add(this.make_TreeNode("Branch, Control Point 2: " + member.controlPTS[iii][4],
                                                                    subNodeLocation + "--CtrBrP2 " + iii,
                                                                    _equals));
                            // This nested switch runs after the first point is added, so its
                            // second chainage, name or component number always follows the first
                            // branch and chainage entries.
                            switch (type)
                            { // need different ways to measure diff...
                                case 1: // dH
                                case 3: //dQ
                                case 17: // use toup
                                    CPT.Nodes.Add(this.make_TreeNode("Chainage, Control Point 2: " + UnitConversion(member.controlPTD[iii][5], 0),
                                                                        "(D1)" + subNodeLocation + "--CtrChP2 " + iii,
                                                                        _equals));
                                    break;
                                case 5: //qstrucutre
                                case 8: //gatelv
                                    CPT.Nodes.Add(this.make_TreeNode("Name, Control Point 1: " + member.controlPTS[iii][2],
                                                                        subNodeLocation + "--CtrNP1 " + iii,
                                                                        _equals));
                                    break;
                                case 9: //pc
                                    CPT.Nodes.Add(this.make_TreeNode("Comp No, Control Point 1: " + member.controlPTD[iii][3],
                                                                        "(D1)" + subNodeLocation + "--CtrCNP1 " + iii,
                                                                        _equals));
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case 6:  // sum
                            // For a summed control value, ctrSUM[iii] holds the apply-to mode at 0
                            // and the threshold at 1. The threshold is converted with mode 0 here,
                            // unlike the mode 2 used for the operand summation rule.
                            TreeNode ctrsum = this.make_TreeNode("Control Summation Rule " + (iii + 1),
                                                                    subNodeLocation + "--Ctrsum " + iii,
                                                                    _equals);
                            String[] a = { "All Values", "Values > ", "Values >= ", "Values < ", "Values <= " };

                            if (member.ctrSUM[iii][0] == 0)
                                ctrsum.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.ctrSUM[iii][0])],
                                                                        subNodeLocation + "--CPapplyto " + iii,
                                                                        _equals));
                            else
                                ctrsum.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.ctrSUM[iii][0])] + UnitConversion(member.ctrSUM[iii][1], 0),
                                                                        subNodeLocation + "--CPapplyto " + iii,
                                                                        _equals));

                            CPT.Nodes.Add(ctrsum);
                            // Only ctrSUMD[iii][0] is tested, and the loop then reads every term
                            // without a further null check, so once the first term exists all of
                            // them must. The term layout matches the operand summation terms:
                            // factor 0, type 1, chainage 3, phase shift 8, with strings in ctrSUMS
                            // at 2, 4, 5 and 6.
                            if (member.ctrSUMD[iii][0] != null)
                            {
                                for (int i = 0; i < member.ctrSUMD[iii].Length; i++)
                                {
                                    // Control summation terms are attached straight to CPT after
                                    // the rule, so CPT holds the rule followed by the numbered
                                    // terms. Their names carry only the term index i.
                                    TreeNode sum = this.make_TreeNode("Control Summation " + (i + 1),
                                                                        subNodeLocation + "--ctrsumdata " + i,
                                                                        _equals);
                                    sum.Nodes.Add(this.make_TreeNode("Factor: " + member.ctrSUMD[iii][i][0],
                                                                        "(D1)" + subNodeLocation + "--ctrsumfactor " + i,
                                                                        _equals));
                                    String[] stype = { "Discharge in grid point", "Structure Discharge", "Q upstream", "Q downstream", "This Gate Q Structure", "Q(t)" };
                                    sum.Nodes.Add(this.make_TreeNode("Type: " + stype[Convert.ToInt32(member.ctrSUMD[iii][i][1])],
                                                                        "(D1)" + subNodeLocation + "--ctrsumtype " + i,
                                                                        _equals));
                                    //Types 2,3,4 is upstream, downstream and this gate - so no branch names or chainages necessary
                                    //types 1,2 is discharge from grid point and structure Q - need branch name, chainages and possibly structure names
                                    //type 5 is TS - need time series info
                                    // node order is changed so that some details will be under discharge from grid etc.

                                    switch (Convert.ToInt32(member.ctrSUMD[iii][i][1]))
                                    {
                                        case 2:  // Qups
                                        case 3:  // Qdws
                                        case 4:  // this gate Q
                                            break;
                                        case 0:  // Q in grid
                                        case 1:  // Qstrucutre
                                            sum.Nodes.Add(this.make_TreeNode("Branch: " + member.ctrSUMS[iii][i][2],
                                                                                subNodeLocation + "--ctrsumbr " + i,
                                                                                _equals));
                                            sum.Nodes.Add(this.make_TreeNode("Chainage: " + UnitConversion(member.ctrSUMD[iii][i][3], 0),
                                                                                "(D1)" + subNodeLocation + "--ctrsumch " + i,
                                                                                _equals));
                                            if (Convert.ToInt32(member.ctrSUMD[iii][i][1]) == 1) // if it is a structure name as well
                                                sum.Nodes.Add(this.make_TreeNode("Structure Name: " + member.ctrSUMS[iii][i][4],
                                                                                    subNodeLocation + "--ctrsumstructname " + i,
                                                                                    _equals));
                                            break;
                                        case 5:  // ts
                                            sum.Nodes.Add(this.make_TreeNode("Time Series File: " + member.ctrSUMS[iii][i][5],
                                                                                subNodeLocation + "--ctrsumtsf " + i,
                                                                                _equals));
                                            sum.Nodes.Add(this.make_TreeNode("Time Series Item: " + member.ctrSUMS[iii][i][6],
                                                                                subNodeLocation + "--ctrsumtsi " + i,
                                                                                _equals));
                                            sum.Nodes.Add(this.make_TreeNode("Phase Shift: " + member.ctrSUMD[iii][i][8],
                                                                                "(D1)" + subNodeLocation + "--ctrsumps " + i,
                                                                                _equals));
                                            break;
                                    }
                                    CPT.Nodes.Add(sum);
                                }
                            }
                            break;
                        case 10: // ts
                            // A time-series control reads the file and item from ctrTSS indices 0
                            // and 1 and the phase shift from ctrTSD index 3. These name suffixes
                            // are appended to the location with no '--', giving for example '|
                            // LAGOON--G1--3958.12CtrTSF 0'.
                            CPT.Nodes.Add(this.make_TreeNode("Time Series File: " + member.ctrTSS[iii][0],
                                                                subNodeLocation + "CtrTSF " + iii,
                                                                _equals));
                            CPT.Nodes.Add(this.make_TreeNode("Time Series Item: " + member.ctrTSS[iii][1],
                                                                subNodeLocation + "CtrTSI " + iii,
                                                                _equals));
                            CPT.Nodes.Add(this.make_TreeNode("Phase Shift: " + member.ctrTSD[iii][3],
                                                                "(D1)" + subNodeLocation + "CtrPS " + iii,
                                                                _equals));
                            break;
                        default:
                            break;
                    }
                    //insert control point data operator
                    if (member.controlPTD[iii][6] > 0)
                    {
                        // Reaching here needs controlPTD[iii][6] above 0. That test is made for
                        // every statement whatever the control type, so controlPTD[iii] must hold
                        // at least seven values even for summed or time-series controls.
                        String[] name = { "None", "Maximum", "Minimum", "Average", "Accumulated", "Difference", "Time derivative", "Previous" };

                        TreeNode cpOperator = this.make_TreeNode("Operator", subNodeLocation + "--CPOperator " + iii, _equals);
                        cpOperator.Nodes.Add(this.make_TreeNode("Type: " + name[Convert.ToInt32(member.controlPTD[iii][6])],
                                                            subNodeLocation + "--CPoperatorType " + iii,
                                                            _equals));
                        //only if operator type is condition dependent... (3 or 4)
                        if (member.controlPTD[iii][6] == 3 || member.controlPTD[iii][6] == 4)
                        {
                            String[] a = { "All Values", "Values > ", "Values >= ", "Values < ", "Values <= " };
                            // Index 9 holds the apply-to mode and index 10 the threshold,
                            // converted with mode 0. As with operands, only operator types 3 and 4
                            // show an apply-to entry.
                            if (member.controlPTD[iii][9] == 0)
                                cpOperator.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.controlPTD[iii][9])],
                                                                        subNodeLocation + "--CPapplyto " + iii,
                                                                        _equals));

                            else
                                cpOperator.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.controlPTD[iii][9])] + UnitConversion(member.controlPTD[iii][10], 0),
                                                                        subNodeLocation + "--CPapplyto " + iii,
                                                                        _equals));
                        }

                        // Period start and end come from indices 7 and 8 and are shown
                        // unconverted; the end is dropped for operator type 7.
                        cpOperator.Nodes.Add(this.make_TreeNode("Period Start Time: " + member.controlPTD[iii][7],
                                                            "(D1)" + subNodeLocation + "--CPPeriod1 " + iii,
                                                            _equals));

                        //only if operator type 7 is no carry over...
                        if (member.controlPTD[iii][6] != 7)
                            cpOperator.Nodes.Add(this.make_TreeNode("Period End Time: " + member.controlPTD[iii][8],
                                                                "(D1)" + subNodeLocation + "--CPPeriod2 " + iii,
                                                                _equals));

                        // The operator is attached after any location or summation entries, so
                        // when it is present it is the last child of CPT.
                        CPT.Nodes.Add(cpOperator);
                    }

                    // CPT is attached whether or not it has children, after the operand group and
                    // before the target point.
                    logicalstatement.Nodes.Add(CPT);

                    // target point data
                    TreeNode TPD = this.make_TreeNode("Target Point Data:",
                                                        subNodeLocation + "--targetpoint " + iii,
                                                        _equals);

                    //choices 0-11 like control versions

                    type = Convert.ToInt32(member.LS_param[iii][3]);

                    // Target type comes from LS_param index 3 and uses the same case grouping as
                    // the control point, but its arrays are read two positions later. The branch
                    // is at targetPTS 2, chainage at targetPTD 3, second branch at targetPTS 6,
                    // second chainage at targetPTD 7, name at targetPTS 4 and component number at
                    // targetPTD 5. No operator is read for a target point.
                    switch (type)
                    { //dependent on control type
                        case 0:  // H
                        case 1:  // dH
                        case 2:  // Q
                        case 3: // dQ
                        case 4: // abs(Q)
                        case 5:  // Q Structure
                        case 7: // V
                        case 8: // Gate Lv
                        case 9: // PC
                        case 14: // TOF
                        case 17: // toup
                        case 18:// center
                        case 19: //hups
                        case 20:// hdws
                        case 21: //qups
                        case 22: // qdws
                        case 23: // vol
                        case 24: //volups
                        case 25: //voldws
                        case 26://branchvol
                            TPD.Nodes.Add(this.make_TreeNode("Branch, Target Point 1: " + member.targetPTS[iii][2],
                                                                subNodeLocation + "--TarBrP1 " + iii,
                                                                _equals));
                            TPD.Nodes.Add(this.make_TreeNode("Chainage, Target Point 1: " + UnitConversion(member.targetPTD[iii][3], 0),
                                                                "(D1)" + subNodeLocation + "--TarChP1 " + iii,
                                                                _equals));
                            if (type == 1 || type == 3) // add the control point 2
                                TPD.Nodes.Add(this.make_TreeNode("Branch, Target Point 2: " + member.targetPTS[iii][6],
                                                                    subNodeLocation + "--TarBrP2 " + iii,
                                                                    _equals));
                            switch (type)
                            { // need different ways to measure diff...
                                case 1: // dH
                                case 3: //dQ
                                case 17: // use toup
                                    TPD.Nodes.Add(this.make_TreeNode("Chainage, Target Point 2: " + UnitConversion(member.targetPTD[iii][7], 0),
                                                                        "(D1)" + subNodeLocation + "--TarChP2 " + iii,
                                                                        _equals));
                                    break;
                                case 5: //qstrucutre
                                case 8: //gatelv
                                    TPD.Nodes.Add(this.make_TreeNode("Name, Target Point 1: " + member.targetPTS[iii][4],
                                                                        subNodeLocation + "--TarNP1 " + iii,
                                                                        _equals));
                                    break;
                                case 9: //pc
                                    TPD.Nodes.Add(this.make_TreeNode("Comp No, Target Point 1: " + member.targetPTD[iii][5],
                                                                        "(D1)" + subNodeLocation + "--TarCNP1 " + iii,
                                                                        _equals));
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case 6:  // sum
                            // tarSUM[iii] holds the apply-to mode at 0 and the threshold at 1,
                            // converted with mode 0. The terms in tarSUMD and tarSUMS use the same
                            // layout as the control summation terms.
                            TreeNode tarsum = this.make_TreeNode("Target Summation Rule " + (iii + 1),
                                                                    subNodeLocation + "--tarsum " + iii,
                                                                    _equals);
                            String[] a = { "All Values", "Values > ", "Values >= ", "Values < ", "Values <= " };
                            if (member.tarSUM[iii][0] == 0)
                                tarsum.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.tarSUM[iii][0])],
                                                                        subNodeLocation + "--TPapplyto " + iii,
                                                                        _equals));

                            else
                                tarsum.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.tarSUM[iii][0])] + UnitConversion(member.tarSUM[iii][1], 0),
                                                                        subNodeLocation + "--TPapplyto " + iii,
                                                                        _equals));
                            TPD.Nodes.Add(tarsum);

                            // As with the control summation, only the first term is checked for
                            // null before every term is read.
                            if (member.tarSUMD[iii][0] != null)
                            {
                                for (int i = 0; i < member.tarSUMD[iii].Length; i++)
                                {
                                    TreeNode sum = this.make_TreeNode("Target Summation " + (i + 1),
                                                                        subNodeLocation + "--tarsumdata " + i,
                                                                        _equals);
                                    sum.Nodes.Add(this.make_TreeNode("Factor: " + member.tarSUMD[iii][i][0],
                                                                        "(D1)" + subNodeLocation + "--tarsumfactor " + i,
                                                                        _equals));
                                    String[] stype = { "Discharge in grid point", "Structure Discharge", "Q upstream", "Q downstream", "This Gate Q Structure", "Q(t)" };
                                    sum.Nodes.Add(this.make_TreeNode("Type: " + stype[Convert.ToInt32(member.tarSUMD[iii][i][1])],
                                                                        subNodeLocation + "--tarsumtype " + i,
                                                                        _equals));
                                    //Types 2,3,4 is upstream, downstream and this gate - so no branch names or chainages necessary
                                    //types 1,2 is discharge from grid point and structure Q - need branch name, chainages and possibly structure names
                                    //type 5 is TS - need time series info
                                    // node order is changed so that some details will be under discharge from grid etc.

                                    switch (Convert.ToInt32(member.tarSUMD[iii][i][1]))
                                    {
                                        case 2:  // Qups
                                        case 3:  // Qdws
                                        case 4:  // this gate Q
                                            break;
                                        case 0:  // Q in grid
                                        case 1:  // Qstrucutre
                                            sum.Nodes.Add(this.make_TreeNode("Branch: " + member.tarSUMS[iii][i][2],
                                                                                subNodeLocation + "--tarsumbr " + i,
                                                                                _equals));
                                            sum.Nodes.Add(this.make_TreeNode("Chainage: " + UnitConversion(member.tarSUMD[iii][i][3], 0),
                                                                                "(D1)" + subNodeLocation + "--tarsumch " + i,
                                                                                _equals));
                                            if (Convert.ToInt32(member.tarSUMD[iii][i][1]) == 1) // if it is a structure name as well
                                                sum.Nodes.Add(this.make_TreeNode("Structure Name: " + member.tarSUMS[iii][i][4],
                                                                                    subNodeLocation + "--tarsumstructname " + i,
                                                                                    _equals));
                                            break;
                                        case 5:  // ts
                                            sum.Nodes.Add(this.make_TreeNode("Time Series File: " + member.tarSUMS[iii][i][5],
                                                                                subNodeLocation + "--tarsumtsf " + i,
                                                                                _equals));
                                            sum.Nodes.Add(this.make_TreeNode("Time Series Item: " + member.tarSUMS[iii][i][6],
                                                                                subNodeLocation + "--tarsumtsi " + i,
                                                                                _equals));
                                            sum.Nodes.Add(this.make_TreeNode("Phase Shift: " + member.tarSUMD[iii][i][8],
                                                                                "(D1)" + subNodeLocation + "--tarsumps " + i,
                                                                                _equals));
                                            break;
                                    }
                                    // Target summation terms are attached straight to TPD, after
                                    // the rule.
                                    TPD.Nodes.Add(sum);
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    // TPD is attached after the control point group and before the PID variables,
                    // whether or not it has children.
                    logicalstatement.Nodes.Add(TPD);

                    //PID Variables
                    TreeNode PIDV = this.make_TreeNode("PID Variables",
                                                        subNodeLocation + "--pidvar " + iii,
                                                        _equals);

                    // pidVar[iii] is positional: 0 K, 1 Ti, 2 Td, and 3 to 5 the three weighting
                    // factors. The add after the switch runs for every index, so a longer row
                    // would leave x empty and the split would fail; rows must hold at most six
                    // values.
                    for (int jjj = 0; jjj < member.pidVar[iii].Length; jjj++)
                    {
                        String x = "";
                        switch (jjj)
                        {
                            case 0:
                                x = "Proportionality factor: " + member.pidVar[iii][jjj] + "|--K ";
                                break;
                            case 1:
                                x = "Integration Time: " + member.pidVar[iii][jjj] + "|--Ti ";
                                break;
                            case 2:
                                x = "Derivation Time: " + member.pidVar[iii][jjj] + "|--Td ";
                                break;
                            case 3:
                                x = "Weighting Factor, timestep 1: " + member.pidVar[iii][jjj] + "|--WF1 ";
                                break;
                            case 4:
                                x = "Weighting Factor, timestep 2: " + member.pidVar[iii][jjj] + "|--WF2 ";
                                break;
                            case 5:
                                x = "Weighting Factor, timestep 3: " + member.pidVar[iii][jjj] + "|--WF3 ";
                                break;
                        }

                        // None of the PID values is converted. For K 0.5 in statement 0, the first
                        // argument is 'Proportionality factor: 0.5' and the name is '(D1)|
                        // LAGOON--G1--3958.12--K 0'.
                        PIDV.Nodes.Add(make_TreeNode(x.Substring(0, x.IndexOf("|")),
                                                            "(D1)" + subNodeLocation + x.Substring(x.IndexOf("|") + 1) + iii,
                                                            _equals));
                    }

                    logicalstatement.Nodes.Add(PIDV);

                    //Iterative 
                    TreeNode ITR = this.make_TreeNode("Iterate",
                                                        subNodeLocation + "--iterate " + iii,
                                                        _equals);

                    // Unlike the PID loop, each case adds its own node, so iter[iii] entries
                    // beyond index 3 are simply ignored. The layout is 0 maximum, 1 value type
                    // flag, 2 lower value, 3 upper value.
                    for (int jjj = 0; jjj < member.iter[iii].Length; jjj++)
                    {
                        String x = "";
                        switch (jjj)
                        {
                            case 0:
                                x = "Max: " + member.iter[iii][jjj] + "|--max ";
                                ITR.Nodes.Add(make_TreeNode(x.Substring(0, x.IndexOf("|")),
                                                                "(D1)" + subNodeLocation + x.Substring(x.IndexOf("|") + 1) + iii,
                                                                _equals));
                                break;
                            case 1:
                                // The flag is compared with 0 exactly: 0 shows 'Absolute Value',
                                // and any other stored number shows 'Relative Value'. Its text
                                // ends in a space before the '|', and its name carries no type
                                // tag.
                                if (member.iter[iii][jjj] == 0)
                                    x = "Absolute Value |--ValueType ";
                                else
                                    x = "Relative Value |--ValueType ";
                                ITR.Nodes.Add(make_TreeNode(x.Substring(0, x.IndexOf("|")),
                                                                subNodeLocation + x.Substring(x.IndexOf("|") + 1) + iii,
                                                                _equals));
                                break;
                            case 2:
                                x = "Value -: " + member.iter[iii][jjj] + "|--Value- ";
                                ITR.Nodes.Add(make_TreeNode(x.Substring(0, x.IndexOf("|")),
                                                                "(D1)" + subNodeLocation + x.Substring(x.IndexOf("|") + 1) + iii,
                                                                _equals));
                                break;
                            case 3:
                                x = "Value +: " + member.iter[iii][jjj] + "|--Value+ ";
                                ITR.Nodes.Add(make_TreeNode(x.Substring(0, x.IndexOf("|")),
                                                                "(D1)" + subNodeLocation + x.Substring(x.IndexOf("|") + 1) + iii,
                                                                _equals));
                                break;
                        }


                    }
                    // The iteration group is always added, even when iter[iii] is empty.
                    logicalstatement.Nodes.Add(ITR);
                    //Control Strategy
                    if (member.contStratTable[iii][0] != null)
                    {
                        // Only contStratTable[iii][0] is tested before every row is read, so once
                        // the first row exists all rows must. Each row holds a control value at 0
                        // and a target value at 1, both converted with mode 0 and shown together
                        // in one entry.
                        TreeNode CtrlStrat = this.make_TreeNode("Control Strategy",
                                                                    subNodeLocation + "--Control Strategy " + iii,
                                                                    _equals);
                        for (int jjj = 0; jjj < member.contStratTable[iii].Length; jjj++)
                        {
                            // These names are tagged '(D2) ' with a trailing space and keyed by
                            // the row index jjj only, for example '(D2) |
                            // LAGOON--G1--3958.12--contStratData 0'.
                            CtrlStrat.Nodes.Add(make_TreeNode("Control Value: " + UnitConversion(member.contStratTable[iii][jjj][0], 0) + ", Target Value: " + UnitConversion(member.contStratTable[iii][jjj][1], 0),
                                                                "(D2) " + subNodeLocation + "--contStratData " + jjj,
                                                                _equals));
                        }
                        logicalstatement.Nodes.Add(CtrlStrat);
                    }

                    //Scaling
                    TreeNode SD = this.make_TreeNode("Scaling Data:",
                                                        subNodeLocation + "--scaling " + iii,
                                                        _equals);

                    // scaleD[iii][0] chooses the scaling type: 0 none, 1 internal variable, and
                    // any other value, such as 2 or -1, time series.
                    int scalingType = 0;
                    String msg2 = "";
                    if (member.scaleD[iii][0] == 0)
                    {
                        msg2 = "Type of Scaling: None|--ScaleType ";
                        scalingType = 0;
                    }
                    else if (member.scaleD[iii][0] == 1)
                    {
                        msg2 = "Type of Scaling: Internal Variable|--ScaleType ";
                        scalingType = 1;
                    }
                    else
                    {
                        msg2 = "Type of Scaling: Time Series|--ScaleType ";
                        scalingType = 2;
                    }
                    // The scaling type entry is added to SD in all three cases, but SD itself is
                    // attached to the statement only for types 1 and 2. A statement with type 0
                    // therefore ends without a 'Scaling Data:' child.
                    SD.Nodes.Add(make_TreeNode(msg2.Substring(0, msg2.IndexOf("|")),
                                                    subNodeLocation + msg2.Substring(msg2.IndexOf("|") + 1) + iii,
                                                    _equals));

                    if (scalingType == 1)
                    {
                        // VarType indexes the ascale table, which has the same contents as
                        // targetTypes, so it must be 0 to 26.
                        int VarType = Convert.ToInt32(member.scaleD[iii][1]);
                        // VarType comes from scaleD index 1. Besides picking the name, it drives
                        // the same case grouping used for control and target points.
                        String[] ascale = { "H", "dH", "Q", "dQ", "abs(Q)", "Q Structure", "Sum Q", "V", "Gate Level",
                                            "Concentration", "Hups", "Hdws", "Qups", "Qdws", "Vol", "Vol Ups", "Vol Dws", "Branch Vol", "Depth", 
                                            "Area", "Depth Ups", "Depth Dws", "Area Ups", "Area Dws", "This Gate dH", "This Gate Q Structure", "This Gate Gate Level" };

                        msg2 = "Variable Type: " + ascale[VarType] + " |--SclVarType ";
                        SD.Nodes.Add(make_TreeNode(msg2.Substring(0, msg2.IndexOf("|")),
                                                        subNodeLocation + msg2.Substring(msg2.IndexOf("|") + 1) + iii,
                                                        _equals));

                        // The location layout matches the target point: branch at scaleS 2,
                        // chainage at scaleD 3, second branch at scaleS 6, second chainage at
                        // scaleD 7, name at scaleS 4 and component number at scaleD 5. Scaling
                        // names use a '(D1) ' tag with a trailing space.
                        switch (VarType)
                        {
                            case 0:  // H
                            case 1:  // dH
                            case 2:  // Q
                            case 3: // dQ
                            case 4: // abs(Q)
                            case 5:  // Q Structure
                            case 7: // V
                            case 8: // Gate Lv
                            case 9: // PC
                            case 14: // TOF
                            case 17: // toup
                            case 18:// center
                            case 19: //hups
                            case 20:// hdws
                            case 21: //qups
                            case 22: // qdws
                            case 23: // vol
                            case 24: //volups
                            case 25: //voldws
                            case 26://branchvol
                                SD.Nodes.Add(this.make_TreeNode("Branch, Scale Point 1: " + member.scaleS[iii][2],
                                                                    subNodeLocation + "--SclBrP1 " + iii,
                                                                    _equals));
                                SD.Nodes.Add(this.make_TreeNode("Chainage, Scale Point 1: " + UnitConversion(member.scaleD[iii][3], 0),
                                                                    "(D1) " + subNodeLocation + "--SclChP1 " + iii,
                                                                    _equals));
                                if (VarType == 1 || VarType == 3) // add the control point 2
                                    SD.Nodes.Add(this.make_TreeNode("Branch, Scale Point 2: " + member.scaleS[iii][6],
                                                                        subNodeLocation + "--SclBrP2 " + iii,
                                                                        _equals));
                                switch (VarType)
                                { // need different ways to measure diff...
                                    case 1: // dH
                                    case 3: //dQ
                                    case 17: // use toup
                                        SD.Nodes.Add(this.make_TreeNode("Chainage, Scale Point 2: " + UnitConversion(member.scaleD[iii][7], 0),
                                                                            "(D1) " + subNodeLocation + "--SclChP2 " + iii,
                                                                            _equals));
                                        break;
                                    case 5: //qstrucutre
                                    case 8: //gatelv
                                        SD.Nodes.Add(this.make_TreeNode("Name, Scale Point 1: " + member.scaleS[iii][4],
                                                                            subNodeLocation + "--SclNP1 " + iii,
                                                                            _equals));
                                        break;
                                    case 9: //pc
                                        SD.Nodes.Add(this.make_TreeNode("Comp No, Scale Point 1: " + member.scaleD[iii][5],
                                                                            "(D1) " + subNodeLocation + "--SclCNP1 " + iii,
                                                                            _equals));
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 6:  // sum
                                // A summed scaling variable gets a rule node followed by its
                                // terms, which come from sclSUMD and sclSUMS.
                                TreeNode sclsum = this.make_TreeNode("Scale Summation Rule " + (iii + 1),
                                                                        subNodeLocation + "--sclsum " + iii,
                                                                        _equals);
                                // This table uses spelled-out wording, so mode 1 reads 'Apply to
                                // Values larger than' rather than the 'Values > ' form used by the
                                // other rules.
                                string[] a = { "All Values", "Values larger than", "Values larger than or equal to", "Values smaller than", "Values smaller than or equal to" };
                                if (member.tarSUM[iii][0] == 0)
                                    sclsum.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.tarSUM[iii][0])],
                                                                            subNodeLocation + "--SLapplyto " + iii,
                                                                            _equals));

                                else
                                    sclsum.Nodes.Add(this.make_TreeNode("Apply to " + a[Convert.ToInt32(member.tarSUM[iii][0])] + UnitConversion(member.tarSUM[iii][1], 0),
                                                                            subNodeLocation + "--SLapplyto " + iii,
                                                                            _equals));
                                SD.Nodes.Add(sclsum);

                                // sclSUMD itself may be null. When it is not, sclSUMD[iii][0] is
                                // tested before every term of sclSUMD[iii] is read, and the term
                                // layout matches the other summations.
                                if (member.sclSUMD != null)
                                {
                                    if (member.sclSUMD[iii][0] != null)
                                    {
                                        for (int i = 0; i < member.sclSUMD[iii].Length; i++)
                                        {
                                            // Scale summation names carry both the statement index
                                            // and the term index, for example '--sclsumdata 0-1'
                                            // for the second term of the first statement.
                                            TreeNode scl = this.make_TreeNode("Scale Summation " + (i + 1),
                                                                                subNodeLocation + "--sclsumdata " + iii + "-" + i,
                                                                                _equals);
                                            scl.Nodes.Add(this.make_TreeNode("Factor: " + member.sclSUMD[iii][i][0],
                                                                                "(D1) " + subNodeLocation + "--sclsumfactor " + iii + "-" + i,
                                                                                _equals));
                                            String[] stype = { "Discharge in grid point", "Structure Discharge", "Q upstream", "Q downstream", "This Gate Q Structure", "Q(t)" };
                                            scl.Nodes.Add(this.make_TreeNode("Type: " + stype[Convert.ToInt32(member.sclSUMD[iii][i][1])],
                                                                                subNodeLocation + "--sclsumtype " + iii + "-" + i,
                                                                                _equals));
                                            //Types 2,3,4 is upstream, downstream and this gate - so no branch names or chainages necessary
                                            //types 1,2 is discharge from grid point and structure Q - need branch name, chainages and possibly structure names
                                            //type 5 is TS - need time series info
                                            // node order is changed so that some details will be under discharge from grid etc.

                                            switch (Convert.ToInt32(member.sclSUMD[iii][i][1]))
                                            {
                                                case 2:  // Qups
                                                case 3:  // Qdws
                                                case 4:  // this gate Q
                                                    break;
                                                case 0:  // Q in grid
                                                case 1:  // Qstrucutre
                                                    scl.Nodes.Add(this.make_TreeNode("Branch: " + member.sclSUMS[iii][i][2],
                                                                                        subNodeLocation + "--sclsumbr " + iii + "-" + i,
                                                                                        _equals));
                                                    scl.Nodes.Add(this.make_TreeNode("Chainage: " + UnitConversion(member.sclSUMD[iii][i][3], 0),
                                                                                        "(D1) " + subNodeLocation + "--sclsumch" + iii + "-" + i,
                                                                                        _equals));
                                                    if (Convert.ToInt32(member.sclSUMD[iii][i][1]) == 1) // if it is a structure name as well
                                                        scl.Nodes.Add(this.make_TreeNode("Structure Name: " + member.sclSUMS[iii][i][4],
                                                                                            subNodeLocation + "--sclsumstructname " + iii + "-" + i,
                                                                                            _equals));
                                                    break;
                                                case 5:  // ts
                                                    scl.Nodes.Add(this.make_TreeNode("Time Series File: " + member.sclSUMS[iii][i][5],
                                                                                        subNodeLocation + "--sclsumtsf " + iii + "-" + i,
                                                                                        _equals));
                                                    scl.Nodes.Add(this.make_TreeNode("Time Series Item: " + member.sclSUMS[iii][i][6],
                                                                                        subNodeLocation + "--sclsumtsi " + iii + "-" + i,
                                                                                        _equals));
                                                    scl.Nodes.Add(this.make_TreeNode("Phase Shift: " + member.sclSUMD[iii][i][8],
                                                                                        "(D1) " + subNodeLocation + "--sclsumps " + iii + "-" + i,
                                                                                        _equals));
                                                    break;
                                            }
                                            // Terms are attached to SD itself, after the rule,
                                            // rather than under the rule node.
                                            SD.Nodes.Add(scl);
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        // SD is attached here for internal-variable scaling whatever VarType
                        // selected, so a type with no location entries still shows the scaling
                        // type and variable type.
                        logicalstatement.Nodes.Add(SD);
                    }
                    else if (scalingType == 2)
                    {
                        //time series....
                            msg2 = "Time Series File: " + member.scaleS[iii][8] + "|--SclTSF ";
                            // Time-series scaling reads the file and item from scaleS indices 8
                            // and 9 and the phase shift from scaleD index 11, all shown
                            // unconverted. Each entry uses the same 'text|suffix' split as the
                            // other entries.
                            SD.Nodes.Add(make_TreeNode(msg2.Substring(0, msg2.IndexOf("|")),
                                                            subNodeLocation + msg2.Substring(msg2.IndexOf("|") + 1) + iii,
                                                            _equals));
                            msg2 = "Time Series Item: " + member.scaleS[iii][9] + "|--SclTSI ";
                            SD.Nodes.Add(make_TreeNode(msg2.Substring(0, msg2.IndexOf("|")),
                                                            subNodeLocation + msg2.Substring(msg2.IndexOf("|") + 1) + iii,
                                                            _equals));

                            msg2 = "Phase Shift: " + member.scaleD[iii][11] + "|--SclPS ";
                            SD.Nodes.Add(make_TreeNode(msg2.Substring(0, msg2.IndexOf("|")),
                                                            "(D1) " + subNodeLocation + msg2.Substring(msg2.IndexOf("|") + 1) + iii,
                                                            _equals));
                        logicalstatement.Nodes.Add(SD);
                    }
                    // Each statement node joins the structure node after all its groups are built,
                    // so statements appear in LS_param order after every gate, head-loss and
                    // reservoir entry.
                    newNode.Nodes.Add(logicalstatement);
                }
            }
            // The structure node is added to Parent only here, after the whole subtree is built.
            // An exception anywhere above therefore leaves the new node out of Parent.
            Parent.Nodes.Add(newNode);
            // The returned node is the same instance now held in Parent.Nodes, so the caller can
            // reach or extend it directly.
            return newNode;
        }
    }
}
