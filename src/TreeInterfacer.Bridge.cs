/*
 * Builds a Windows Forms TreeNode subtree that shows the settings of one MIKE11_Bridge, hangs it
 * under the given parent node and returns it. The method first adds the children every bridge gets
 * (label, topo ID, horizontal offset and type), then adds groups chosen by the integer member.type
 * and by the member's ok* flags: options, geometry and loss factors per bridge type, then the
 * submergence and overflow groups. Every node comes from make_TreeNode with a second string built
 * on the same lfPrefix. Every table group goes through makeTable with the same two jagged arrays,
 * read once from the member, plus a number chosen from the type, the opening numbers and the mode
 * fields. WaterwayOpening, LFER, LFSD and LFWW fill rows for one side of an opening, given a side
 * word of "Left ", "Right " or an empty string.
 */
using System;
using System.Windows.Forms;

namespace EvnoMex
{
    partial class TreeInterfacer
    {
        /// <summary>
        /// Parent must not be null, because the finished subtree is added to its Nodes collection
        /// at the very end. The prefix argument is used only in the root node's second string, in
        /// front of the branch name. The returned node is the same root that was attached, so a
        /// caller can keep working on it or select it.
        /// </summary>
        public TreeNode write_MIKE11_Bridge_to_Tree(TreeNode Parent, MIKE11_Bridge member, string prefix)
        {
            double chainage;
            string ParentName, lfPrefix;
            TreeNode topTree, options, tnwGeo, WW, MWWO, CSD, CSDUT, CSDDT,
                LfTree, LFERNode;
            double[][][] tableDValues;
            string[][][] tableSValues;
            string str;
            int i;
            TreeNode tn1, pierPile, eccen, base_co, velo_CO, skew,
                piers, submerged, d_aub, submergence,
                overflow;

            // The stored chainage goes through UnitConversion with a second argument of 0 before
            // any use. Both the root text and the child prefix therefore show the converted value,
            // not the raw member field.
            chainage = UnitConversion(member.chainage, 0);
            // The root text uses the default double formatting with no rounding. For example,
            // branch "B1" with a converted chainage of 1234.5678 gives the text "B1, 1234.5678".
            ParentName = member.branchName + ", " + chainage;

            // Unlike lfPrefix below, this string keeps the unrounded chainage and places the
            // caller's prefix and the "(ND)(BS)(T1) | " marker ahead of the branch name. So the
            // root's second string does not start the same way as its children's strings.
            topTree = make_TreeNode(ParentName, "(ND)(BS)(T1) | " + prefix + "--"
                    + member.branchName + "##" + member.label + " !" + chainage, _equals);

            // Children share this prefix, with the chainage cut to _ChainRound decimals. With
            // _ChainRound equal to 2, branch "B1", label "L" and chainage 1234.5678, the prefix is
            // "| B1--L--1234.57". Math.Round uses round-half-to-even by default, so 0.125 becomes
            // 0.12.
            lfPrefix = "| " + member.branchName + "--" + member.label + "--"
                   + Math.Round(chainage, _ChainRound);


            // These first four rows are added for every bridge type, before any type-specific
            // group, so they are always the root's first four children.
            topTree.Nodes.Add(make_TreeNode("Label: " + member.label, lfPrefix + "--Label", _equals));
            // Some children put a marker such as "(DT)" or "(D1)" in front of lfPrefix, while
            // others such as the label row do not. So not every child's second string begins with
            // lfPrefix.
            topTree.Nodes.Add(make_TreeNode("Topo ID: " + member.topoId, "(DT)" + lfPrefix + "--TopoID", _equals));
            topTree.Nodes.Add(make_TreeNode("Horizontal Offset: " + UnitConversion(member.horizOffset, 0), "(D1)"
                    + lfPrefix + "--Horizontal Offset", _equals));
            // The numeric type code is turned into a display name by matching its string form. A
            // code outside 0 to 8 matches no case and keeps its digits, so a type of 9 is shown as
            // "Type: 9".
            str = member.type.ToString();
            switch (str)
            {
                case "0":
                    str = "FHWA WSPRO";
                    break;
                case "1":
                    str = "USBPR";
                    break;
                case "2":
                    str = "Submerged";
                    break;
                case "3":
                    str = "Arch (Biery and Delleur)";
                    break;
                case "4":
                    str = "Arch (HR)";
                    break;
                case "5":
                    str = "Piers (DAubuisson)";
                    break;
                case "6":
                    str = "Piers (Nagler)";
                    break;
                case "7":
                    str = "Piers (Yarnell)";
                    break;
                case "8":
                    str = "Energy Equation";
                    break;
            }
            topTree.Nodes.Add(make_TreeNode("Type: " + str,
                    lfPrefix + "--Type", _equals));

            // No Options node is made for types 2 and 5. For the other types, each flag is also
            // filtered by type: submergence and overflow show for any of them, skewness and
            // eccentricity only for 0 and 1, multi way open for 0, 1 and 8, asymmetric opening,
            // spur dykes and piers/piles only for 0, and piers for 1 and 8. The Options node is
            // added even if no flag passes; for example, type 3 with only okSkewness set gets an
            // empty Options node.
            if (member.type != 2 && member.type != 5)
            {
                options = make_TreeNode("Options:", lfPrefix + "--Options", _equals);
                if (member.okSubmergence && member.type != 2 && member.type != 5)
                {
                    options.Nodes.Add(make_TreeNode("Submergence", lfPrefix + "--Option-Submergence", _equals));
                }
                if (member.okOverflow && member.type != 2 && member.type != 5)
                {
                    options.Nodes.Add(make_TreeNode("Overflow", lfPrefix + "--Option-Overflow", _equals));
                }
                // For example, type 8 with okSkewness, okMultiWayOpen and okPiers all true lists
                // only Multi Way Open and Piers, because skewness is shown here only for types 0
                // and 1.
                if (member.okSkewness && (member.type == 0 || member.type == 1))
                {
                    options.Nodes.Add(make_TreeNode("Skewness", lfPrefix + "--Option-Skewness", _equals));
                }
                if (member.okEccentricity && (member.type == 0 || member.type == 1))
                {
                    options.Nodes.Add(make_TreeNode("Eccentricity", lfPrefix + "--Option-Eccentricity", _equals));
                }
                if (member.okMultiWayOpen && (member.type == 0 || member.type == 1 || member.type == 8))
                {
                    options.Nodes.Add(make_TreeNode("Multi Way Open", lfPrefix + "--Option-Multi Way Open", _equals));
                }
                if (member.okAsymmOpen && member.type == 0)
                {
                    options.Nodes.Add(make_TreeNode("Asymm Open", lfPrefix + "--Option-Asymm Open", _equals));
                }
                if (member.okSpurDykes && member.type == 0)
                {
                    options.Nodes.Add(make_TreeNode("Spur Dykes", lfPrefix + "--Option-Spur Dykes", _equals));
                }
                if (member.okPiers && (member.type == 1 || member.type == 8))
                {
                    options.Nodes.Add(make_TreeNode("Piers", lfPrefix + "--Option-Piers", _equals));
                }
                if (member.okPiersPiles && member.type == 0)
                {
                    options.Nodes.Add(make_TreeNode("Piers/Piles", lfPrefix + "--Option-Piers/Piles", _equals));
                }
                topTree.Nodes.Add(options);
            }

            // Both arrays start as null and are handed unchanged to every makeTable call below, so
            // when the member has no tables, each of those calls receives null for both.
            tableDValues = null;
            tableSValues = null;
            if (member.type != 2 || member.type != 5)
            {
                // Only tableValuesD is tested, yet tableValuesS is converted in the same branch.
                // So tableValuesS must be non-null whenever tableValuesD is, or ToArray fails.
                if (member.tableValuesD != null)
                {
                    tableDValues = member.tableValuesD.ToArray();
                    tableSValues = member.tableValuesS.ToArray();
                }
            }


            // The Geometry group is built only for types 0, 1 and 8, which the switch above names
            // FHWA WSPRO, USBPR and Energy Equation.
            if (member.type == 0 || member.type == 1 || member.type == 8)
            {
                // Geometry
                tnwGeo = make_TreeNode("Geometry", lfPrefix + "--Geometry", _equals);

                WW = make_TreeNode("Waterway Opening", lfPrefix + "--WWO", _equals);
                // For type 0, okAsymmOpen decides between two WaterwayOpening calls and one. The
                // two calls use the side words "Left " and "Right ", each with that side's own
                // opening number, embankment slope, waterway length and level. The single call
                // uses an empty side word and the One fields.
                if (member.type == 0)
                {
                    if (member.okAsymmOpen)
                    {
                        WaterwayOpening(WW, "Left ", lfPrefix, member.geoFHW_LeftOpeningNb, member.geoFHW_LeftEmbSlope1,
                            member.geoFHW_LeftWaterLength, member.geoFHW_LeftAtLevel);
                        WaterwayOpening(WW, "Right ", lfPrefix, member.geoFHW_RightOpeningNb, member.geoFHW_RightEmbSlope1,
                            member.geoFHW_RightWaterLength, member.geoFHW_RightAtLevel);
                    }
                    else
                    {
                        WaterwayOpening(WW, "", lfPrefix, member.geoFHW_OneOpeningNb, member.geoFHW_OneEmbSlope1,
                            member.geoFHW_OneWaterLength, member.geoFHW_OneAtLevel);
                    }
                }
                else
                {
                    // Types 1 and 8 show only a waterway length, taken from the same
                    // geoFHW_OneWaterLength field that type 0 uses for a single opening, and
                    // converted with UnitConversion.
                    WW.Nodes.Add(make_TreeNode("Waterway Length L: " + UnitConversion(member.geoFHW_OneWaterLength, 0),
                            lfPrefix + "--waterway", _equals));
                }

                tnwGeo.Nodes.Add(WW);

                // Within types 0, 1 and 8, this group depends only on okMultiWayOpen and not on
                // the type.
                if (member.okMultiWayOpen)
                {
                    MWWO = make_TreeNode("Multi Waterway Opening", lfPrefix + "--MWWO", _equals);
                    MWWO.Nodes.Add(make_TreeNode("Use Default Stagnation pts: " + (member.geoFHW_StagPt ? "true" : "false"),
                            lfPrefix + "--MWWOdefault", _equals));

                    // The explicit upstream and downstream stagnation points are shown only when
                    // the default flag is off. With geoFHW_StagPt true, the group holds just the
                    // one default row.
                    if (!member.geoFHW_StagPt)
                    {
                        MWWO.Nodes.Add(make_TreeNode("Upsream Left Stagnation pt: " + UnitConversion(member.geoFHW_StagUp, 0),
                                "(D1)" + lfPrefix + "--MWWOUpleftStg", _equals));
                        MWWO.Nodes.Add(make_TreeNode("Downstream Left Stagnation pt: " + UnitConversion(member.geoFHW_StagDown, 0),
                                "(D1)" + lfPrefix + "--MWWODwnleftStg", _equals));
                    }
                    tnwGeo.Nodes.Add(MWWO);
                }

                CSD = make_TreeNode("Cross-section Data", lfPrefix + "--CSD", _equals);
                // geoFHW_UseSlope selects one of two layouts. When true, this slope row is shown
                // and the downstream datum and table below are skipped. When false, there is no
                // slope row and the downstream datum and table are added.
                if (member.geoFHW_UseSlope)
                    CSD.Nodes.Add(make_TreeNode("Slope: " + UnitConversion(member.geoFHW_Slope, 0),
                            "(D1)" + lfPrefix + "--CSDslope", _equals));

                CSD.Nodes.Add(make_TreeNode("Datum: " + UnitConversion(member.geoFHW_Datum, 0),
                        "(D1)" + lfPrefix + "--CSDUdatum", _equals));

                // CSD Upstream table
                CSDUT = make_TreeNode("Cross-section Table-Upstream", lfPrefix + "--CSDUT", _equals);

                // The loop reads indexes 0 to nXZResMark minus 1 from four parallel arrays, so
                // each array must hold at least nXZResMark items. A count of zero still adds an
                // empty upstream table node. Each row's strings end with a space and the index, so
                // the third row's X node ends in "--CSDUTX 2". X and Y go through UnitConversion,
                // while resistance and marker are shown as stored.
                for (i = 0; i < member.nXZResMark; i++)
                {
                    tn1 = make_TreeNode("X: " + UnitConversion(member.aXZResMarkX[i], 0), "(D1)" +
                            lfPrefix + "--CSDUTX " + i, _equals);

                    tn1.Nodes.Add(make_TreeNode("Y: " + UnitConversion(member.aXZResMarkZ[i], 0), "(D1)" +
                            lfPrefix + "--CSDUTY " + i, _equals));

                    tn1.Nodes.Add(make_TreeNode("Resistance: " + member.aXZResMarkR[i], "(D1)" +
                            lfPrefix + "--CSDUTRes " + i, _equals));

                    tn1.Nodes.Add(make_TreeNode("Marker: " + member.aXZResMarkM[i], "(D1)" +
                            lfPrefix + "--CSDUTMarker " + i, _equals));

                    CSDUT.Nodes.Add(tn1);
                }

                CSD.Nodes.Add(CSDUT);

                if (!member.geoFHW_UseSlope)
                {
                    // Downstream
                    CSD.Nodes.Add(make_TreeNode("Downstream Datum: " + UnitConversion(member.geoFHW_DatumDown, 0),
                            "(D1)" + lfPrefix + "--CSDDdatum", _equals));

                    // CSD Downstream table
                    CSDDT = make_TreeNode("Cross-section Table-Downstream", lfPrefix + "--CSDDT", _equals);

                    // The downstream table repeats the upstream layout with its own count,
                    // nXZResMarkDown, and its own four arrays, which must each hold at least that
                    // many items.
                    for (i = 0; i < member.nXZResMarkDown; i++)
                    {
                        tn1 = make_TreeNode("X: " + UnitConversion(member.aXZResMarkDownX[i], 0), "(D1)" +
                                lfPrefix + "--CSDDTX " + i, _equals);

                        tn1.Nodes.Add(make_TreeNode("Y: " + UnitConversion(member.aXZResMarkDownZ[i], 0), "(D1)" +
                                lfPrefix + "--CSDDTY " + i, _equals));

                        tn1.Nodes.Add(make_TreeNode("Resistance: " + member.aXZResMarkDownR[i], "(D1)" +
                                lfPrefix + "--CSDDTRes " + i, _equals));

                        tn1.Nodes.Add(make_TreeNode("Marker: " + member.aXZResMarkDownM[i], "(D1)" +
                                lfPrefix + "--CSDDTMarker " + i, _equals));

                        CSDDT.Nodes.Add(tn1);
                    }

                    CSD.Nodes.Add(CSDDT);

                }
                // add CSD to tnw node
                tnwGeo.Nodes.Add(CSD);

                topTree.Nodes.Add(tnwGeo);
            }



            // The numbers passed to makeTable in this type-0 block follow a pattern.
            // Single-opening calls use 0 to 9, left-side calls 10 to 19, right-side calls 20 to
            // 29, piers/piles 30 to 33, spur dykes 34 to 56 and eccentricity 58. Which subgroups
            // appear depends on the opening numbers: 0 brings entrance rounding and Froude number,
            // 1 average depth, 2 abutment and 3 wingwall, while base coefficient is always
            // present.
            if (member.type == 0)
            {
                // Loss Factor
                LfTree = make_TreeNode("Loss Factors", lfPrefix + "--LF", _equals);

                // Entrance Rounding
                LFERNode = make_TreeNode("Entrance Rounding", lfPrefix + "--EntRnd", _equals);

                // With an asymmetric opening, each side gets entrance-rounding rows only when that
                // side's opening number is 0. The table is 12 for the left side (22 for the right)
                // when the entrance type is 0, and 13 (23) for any other entrance type.
                if (member.okAsymmOpen)
                {
                    if (member.geoFHW_LeftOpeningNb == 0)
                    {
                        LFER(LFERNode, "Left ", lfPrefix, member.lossFHWA_LeftEntr, member.lossFHWA_LeftEntType,
                            member.lossFHWA_LeftEntRad, member.lossFHWA_LeftEntWidth, member.lossFHWA_LeftEntAngle);

                        if (member.lossFHWA_LeftEntType == 0)
                            makeTable(LFERNode, lfPrefix, tableDValues, tableSValues, 12);
                        else
                            makeTable(LFERNode, lfPrefix, tableDValues, tableSValues, 13);
                    }
                    if (member.geoFHW_RightOpeningNb == 0)
                    {
                        LFER(LFERNode, "Right ", lfPrefix, member.lossFHWA_RightEntr, member.lossFHWA_RightEntType,
                            member.lossFHWA_RightEntRad, member.lossFHWA_RightEntWidth, member.lossFHWA_RightEntAngle);
                        if (member.lossFHWA_RightEntType == 0)
                            makeTable(LFERNode, lfPrefix, tableDValues, tableSValues, 22);
                        else
                            makeTable(LFERNode, lfPrefix, tableDValues, tableSValues, 23);

                    }
                    // The Entrance Rounding node is attached only if at least one side had opening
                    // number 0. For example, left 0 and right 2 gives a node holding only the Left
                    // rows and table.
                    if (member.geoFHW_RightOpeningNb == 0 || member.geoFHW_LeftOpeningNb == 0)
                        LfTree.Nodes.Add(LFERNode);
                }
                else
                {
                    // For a single opening, entrance rounding appears only for opening number 0,
                    // using table 2 when the entrance type is 0 and table 3 otherwise.
                    if (member.geoFHW_OneOpeningNb == 0)
                    {
                        LFER(LFERNode, "", lfPrefix, member.lossFHWA_OneEntr, member.lossFHWA_OneEntType,
                            member.lossFHWA_OneEntRad, member.lossFHWA_OneEntWidth, member.lossFHWA_OneEntAngle);
                        if (member.lossFHWA_OneEntType == 0)
                            makeTable(LFERNode, lfPrefix, tableDValues, tableSValues, 2);
                        else
                            makeTable(LFERNode, lfPrefix, tableDValues, tableSValues, 3);

                        LfTree.Nodes.Add(LFERNode);
                    }
                }

                // Spur dykes
                if (member.okSpurDykes)
                {
                    // Unlike entrance rounding, spur dykes are not filtered by opening number.
                    // With an asymmetric opening, both the Left and the Right rows are always
                    // written.
                    TreeNode LFSDNode = make_TreeNode("Spur dykes", lfPrefix + "--SprDyk", _equals);

                    if (member.okAsymmOpen)
                    {
                        LFSD(LFSDNode, "Left ", lfPrefix, member.lossFHWA_LeftSpur, member.lossFHWA_LeftSpurType,
                            member.lossFHWA_LeftSpurLeng, member.lossFHWA_LeftSpurAngle, member.lossFHWA_LeftSpurOff);

                        // The table choice depends on two values. When the spur type is 0, opening
                        // number 2 adds tables 42 and 43 and any other number adds 44. When the
                        // spur type is non-zero, the tables are 46 and 47, or 48. The right side
                        // below mirrors this with 50 to 56.
                        if (member.lossFHWA_LeftSpurType == 0)
                        {
                            if (member.geoFHW_LeftOpeningNb == 2)
                            {
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 42);
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 43);
                            }
                            else
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 44);
                        }
                        else
                        {
                            if (member.geoFHW_LeftOpeningNb == 2)
                            {
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 46);
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 47);
                            }
                            else
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 48);
                        }

                        LFSD(LFSDNode, "Right ", lfPrefix, member.lossFHWA_RightSpur, member.lossFHWA_RightSpurType,
                                member.lossFHWA_RightSpurLeng, member.lossFHWA_RightSpurAngle, member.lossFHWA_RightSpurOff);

                        if (member.lossFHWA_RightSpurType == 0)
                        {
                            if (member.geoFHW_RightOpeningNb == 2)
                            {
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 50);
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 51);
                            }
                            else
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 52);
                        }
                        else
                        {
                            if (member.geoFHW_RightOpeningNb == 2)
                            {
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 54);
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 55);
                            }
                            else
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 56);
                        }

                    }
                    else
                    {
                        // The single-opening spur dykes follow the same choice with tables 34 and
                        // 35 or 36 for spur type 0, and 38 and 39 or 40 otherwise.
                        LFSD(LFSDNode, "", lfPrefix, member.lossFHWA_OneSpur, member.lossFHWA_OneSpurType,
                        member.lossFHWA_OneSpurLeng, member.lossFHWA_OneSpurAngle,
                                member.lossFHWA_OneSpurOff);

                        if (member.lossFHWA_OneSpurType == 0)
                        {
                            if (member.geoFHW_OneOpeningNb == 2)
                            {
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 34);
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 35);
                            }
                            else
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 36);
                        }
                        else
                        {
                            if (member.geoFHW_OneOpeningNb == 2)
                            {
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 38);
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 39);
                            }
                            else
                                makeTable(LFSDNode, lfPrefix, tableDValues, tableSValues, 40);
                        }
                    }

                    LfTree.Nodes.Add(LFSDNode);
                }

                // wing walls
                TreeNode LFWWNode = make_TreeNode("Wingwall", lfPrefix + "--Wingwall", _equals);
                // Wingwall rows and tables (19 left, 29 right, 9 single) are added only for sides
                // whose opening number is 3. The node is attached only if at least one such side
                // exists.
                if (member.okAsymmOpen)
                {
                    if (member.geoFHW_LeftOpeningNb == 3)
                    {
                        LFWW(LFWWNode, "Left ", lfPrefix, member.lossFHWA_LeftWing, member.lossFHWA_LeftWingAngle);
                        makeTable(LFWWNode, lfPrefix, tableDValues, tableSValues, 19);
                    }
                    if (member.geoFHW_RightOpeningNb == 3)
                    {
                        LFWW(LFWWNode, "Right ", lfPrefix, member.lossFHWA_RightWing, member.lossFHWA_RightWingAngle);
                        makeTable(LFWWNode, lfPrefix, tableDValues, tableSValues, 29);
                    }
                    if (member.geoFHW_RightOpeningNb == 3 || member.geoFHW_LeftOpeningNb == 3)
                        LfTree.Nodes.Add(LFWWNode);
                }
                else
                {
                    if (member.geoFHW_OneOpeningNb == 3)
                    {
                        LFWW(LFWWNode, "", lfPrefix, member.lossFHWA_OneWing, member.lossFHWA_OneWingAngle);
                        makeTable(LFWWNode, lfPrefix, tableDValues, tableSValues, 9);
                        LfTree.Nodes.Add(LFWWNode);
                    }
                }
                // froude num
                TreeNode LFFN = make_TreeNode("Froude Number", lfPrefix + "--FN", _equals);
                // Froude number rows and tables (11 left, 21 right, 1 single) appear only for
                // sides with opening number 0. Each default flag is shown as the text "true" or
                // "false".
                if (member.okAsymmOpen)
                {
                    if (member.geoFHW_LeftOpeningNb == 0)
                    {
                        LFFN.Nodes.Add(make_TreeNode("Left Use Default: " + (member.lossFHWA_LeftFrou ? "true" : "false"),
                                lfPrefix + "--LeftFNdef", _equals));
                        makeTable(LFFN, lfPrefix, tableDValues, tableSValues, 11);
                    }
                    if (member.geoFHW_RightOpeningNb == 0)
                    {
                        LFFN.Nodes.Add(make_TreeNode("Right Use Default: " + (member.lossFHWA_RightFrou ? "true" : "false"),
                                lfPrefix + "--RightFNdef", _equals));
                        makeTable(LFFN, lfPrefix, tableDValues, tableSValues, 21);
                    }

                    if (member.geoFHW_RightOpeningNb == 0 || member.geoFHW_LeftOpeningNb == 0)
                        LfTree.Nodes.Add(LFFN);
                }
                else
                {
                    if (member.geoFHW_OneOpeningNb == 0)
                    {
                        LFFN.Nodes.Add(make_TreeNode("Use Default: " + (member.lossFHWA_OneFrou ? "true" : "false"),
                                lfPrefix + "--FNdef", _equals));
                        makeTable(LFFN, lfPrefix, tableDValues, tableSValues, 1);
                        LfTree.Nodes.Add(LFFN);
                    }
                }

                // base coefficient
                TreeNode LFBC = make_TreeNode("Base Coefficient", lfPrefix + "--BaseCo", _equals);
                // Base Coefficient is always attached for type 0, and each side's default row is
                // always written. The table depends on the opening number, from 0 to 3. Any other
                // number adds no table; for example, a left opening number of 4 leaves only the
                // "Left Use Default" row for that side.
                if (member.okAsymmOpen)
                {
                    LFBC.Nodes.Add(make_TreeNode("Left Use Default: " + (member.lossFHWA_LeftBaco ? "true" : "false"),
                            lfPrefix + "--LeftBaseCodef", _equals));
                    if (member.geoFHW_LeftOpeningNb == 0)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 10);
                    else if (member.geoFHW_LeftOpeningNb == 1)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 14);
                    else if (member.geoFHW_LeftOpeningNb == 2)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 16);
                    else if (member.geoFHW_LeftOpeningNb == 3)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 18);


                    LFBC.Nodes.Add(make_TreeNode("Right Use Default: " + (member.lossFHWA_RightBaco ? "true" : "false"),
                            lfPrefix + "--RightBaseCodef", _equals));
                    // The right side's tables 20, 24, 26 and 28 match the left side's 10, 14, 16
                    // and 18, offset by ten.
                    if (member.geoFHW_RightOpeningNb == 0)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 20);
                    else if (member.geoFHW_RightOpeningNb == 1)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 24);
                    else if (member.geoFHW_RightOpeningNb == 2)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 26);
                    else if (member.geoFHW_RightOpeningNb == 3)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 28);
                }
                else
                {
                    LFBC.Nodes.Add(make_TreeNode("Use Default: " + (member.lossFHWA_OneBaco ? "true" : "false"),
                            lfPrefix + "--BaseCo--def", _equals));
                    if (member.geoFHW_OneOpeningNb == 0)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 0);
                    else if (member.geoFHW_OneOpeningNb == 1)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 4);
                    else if (member.geoFHW_OneOpeningNb == 2)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 6);
                    else if (member.geoFHW_OneOpeningNb == 3)
                        makeTable(LFBC, lfPrefix, tableDValues, tableSValues, 8);
                }
                LfTree.Nodes.Add(LFBC);

                // add abutment to tnw
                TreeNode LFABT = make_TreeNode("Abutment", lfPrefix + "--Abut", _equals);
                // Abutment rows and tables (17 left, 27 right, 7 single) appear only for opening
                // number 2, and the node is attached only when at least one side qualifies.
                if (member.okAsymmOpen)
                {
                    if (member.geoFHW_LeftOpeningNb == 2)
                    {
                        LFABT.Nodes.Add(make_TreeNode("Left Use Default: " + (member.lossFHWA_LeftEmba ? "true" : "false"),
                                lfPrefix + "--LeftAbutdef", _equals));
                        makeTable(LFABT, lfPrefix, tableDValues, tableSValues, 17);
                    }
                    if (member.geoFHW_RightOpeningNb == 2)
                    {
                        LFABT.Nodes.Add(make_TreeNode("Right Use Default: " + (member.lossFHWA_RightEmba ? "true" : "false"),
                                lfPrefix + "--RightAbutdef", _equals));
                        makeTable(LFABT, lfPrefix, tableDValues, tableSValues, 27);
                    }

                    if (member.geoFHW_RightOpeningNb == 2 || member.geoFHW_LeftOpeningNb == 2)
                        LfTree.Nodes.Add(LFABT);
                }
                else
                {
                    if (member.geoFHW_OneOpeningNb == 2)
                    {
                        LFABT.Nodes.Add(make_TreeNode("Use Default: " + (member.lossFHWA_OneEmba ? "true" : "false"),
                                lfPrefix + "--Abutdef", _equals));
                        makeTable(LFABT, lfPrefix, tableDValues, tableSValues, 7);
                        LfTree.Nodes.Add(LFABT);

                    }
                }

                // add avg depth to tnw
                TreeNode LFAVD = make_TreeNode("Average Depth", lfPrefix + "--AvgD", _equals);
                // Average depth rows and tables (15 left, 25 right, 5 single) appear only for
                // opening number 1, with the same attach rule as the groups above.
                if (member.okAsymmOpen)
                {
                    if (member.geoFHW_LeftOpeningNb == 1)
                    {
                        LFAVD.Nodes.Add(make_TreeNode("Left Use Default: " + (member.lossFHWA_LeftAveD ? "true" : "false"),
                                lfPrefix + "--LeftAvgDdef", _equals));
                        makeTable(LFAVD, lfPrefix, tableDValues, tableSValues, 15);
                    }
                    if (member.geoFHW_RightOpeningNb == 1)
                    {
                        LFAVD.Nodes.Add(make_TreeNode("Right Use Default: " + (member.lossFHWA_RightAveD ? "true" : "false"),
                                lfPrefix + "--RightAvgDdef", _equals));
                        makeTable(LFAVD, lfPrefix, tableDValues, tableSValues, 25);
                    }

                    if (member.geoFHW_RightOpeningNb == 1 || member.geoFHW_LeftOpeningNb == 1)
                        LfTree.Nodes.Add(LFAVD);
                }
                else
                {
                    if (member.geoFHW_OneOpeningNb == 1)
                    {
                        LFAVD.Nodes.Add(make_TreeNode("Use Default: " + (member.lossFHWA_OneAveD ? "true" : "false"),
                                lfPrefix + "--AvgDdef", _equals));
                        makeTable(LFAVD, lfPrefix, tableDValues, tableSValues, 5);
                        LfTree.Nodes.Add(LFAVD);
                    }
                }

                // add pier/piles to tnw
                if (member.okPiersPiles)
                {
                    // The Piers/Piles group depends only on okPiersPiles, not on the opening
                    // numbers. The Type row shows "Piers" for 0 and "Piles" for any other value.
                    pierPile = make_TreeNode("Piers/Piles", lfPrefix + "--pierpile", _equals);

                    pierPile.Nodes.Add(make_TreeNode("Use Default: " + (member.lossFHWA_Pier ? "true" : "false"),
                            lfPrefix + "--pierpiledef", _equals));
                    pierPile.Nodes.Add(make_TreeNode("Type: " + (member.lossFHWA_PierType == 0 ? "Piers" : "Piles"),
                            lfPrefix + "--pierpiletype", _equals));

                    pierPile.Nodes.Add(make_TreeNode("Waterway blocked, bp: " + member.lossFHWA_PierBp,
                            lfPrefix + "--pierpilebp", _equals));

                    // Piers (type 0) take only table 30. Piles take either 31 or 32, then always
                    // 33, so a piles node carries two tables.
                    if (member.lossFHWA_PierType == 0)
                        makeTable(pierPile, lfPrefix, tableDValues, tableSValues, 30);
                    else
                    {
                        // Table 31 is used only when every opening in use has number 0: the single
                        // opening, or both the left and right ones. For example, an asymmetric
                        // opening with left 0 and right 1 adds tables 32 and 33.
                        if ((!member.okAsymmOpen && member.geoFHW_OneOpeningNb == 0) ||
                                (member.okAsymmOpen && member.geoFHW_LeftOpeningNb == 0 && member.geoFHW_RightOpeningNb == 0))
                            makeTable(pierPile, lfPrefix, tableDValues, tableSValues, 31);
                        else
                            makeTable(pierPile, lfPrefix, tableDValues, tableSValues, 32);

                        makeTable(pierPile, lfPrefix, tableDValues, tableSValues, 33);
                    }
                    LfTree.Nodes.Add(pierPile);
                }

                // add eccentricity to tnw
                if (member.okEccentricity)
                {
                    // For type 0, the eccentricity default row goes straight under Loss Factors.
                    // Its table goes in a separate "Tables" child whose second string ends in
                    // "--LFTables".
                    LfTree.Nodes.Add(make_TreeNode("Eccentricity, Use Default: " + (member.lossFHWA_Eccen ? "true" : "false"),
                            lfPrefix + "--Eccendef", _equals));

                    eccen = make_TreeNode("Tables", lfPrefix + "--LFTables", _equals);
                    makeTable(eccen, lfPrefix, tableDValues, tableSValues, 58);

                    LfTree.Nodes.Add(eccen);
                }

                // add skewness to tnw
                if (member.okSkewness)
                    LfTree.Nodes.Add(make_TreeNode("Skewness, Angle: " + member.lossFHWA_Skew,
                            lfPrefix + "--skewness", _equals));

                // The resistance type, resistance value and ratio rows are added for every type-0
                // bridge. The text shows "Manning (M)" or "opening (M)" only when the stored value
                // is 0, and any non-zero value shows the other choice.
                LfTree.Nodes.Add(make_TreeNode("Resistance: " + (member.lossFHWA_ResistType == 0 ?
                        "Manning (M)" : "Manning (n)"), lfPrefix + "--resistType", _equals));

                LfTree.Nodes.Add(make_TreeNode("Resistance Value: " + member.lossFHWA_ResistValue,
                        lfPrefix + "--resistValue", _equals));


                LfTree.Nodes.Add(make_TreeNode("Ratio: " + (member.lossFHWA_DisCoef == 0 ? "opening (M)" :
                        "contraction (m = (1-M))"), lfPrefix + "--Ratio", _equals));

                topTree.Nodes.Add(LfTree);
            }

            // A second Loss Factors layout serves types 1 and 8. Its tables run from 59 to 63, and
            // it is built after the type-0 block, which never runs for these types.
            if (member.type == 1 || member.type == 8)
            {
                //Loss Factor
                LfTree = make_TreeNode("Loss Factors", lfPrefix + "--LF", _equals);

                // Base coefficient, with table 59, and velocity distribution, with table 60, are
                // added only for type 1. A type-8 bridge starts its loss factors with skewness or
                // whatever flag comes next.
                if (member.type == 1)
                {
                    // add baseCo to tn
                    base_co = make_TreeNode("Base coefficient", lfPrefix + "--BaseCo", _equals);

                    base_co.Nodes.Add(make_TreeNode("Use default: " + (member.lossUSBPR_Baco ? "true" : "false"),
                            lfPrefix + "--BaseCodef", _equals));

                    // Opening type codes outside 0 to 2 match no case and are shown as their
                    // digits.
                    str = member.lossUSBPR_OpenType.ToString();

                    switch (str)
                    {
                        case "0":
                            str = "90 WW";
                            break;
                        case "1":
                            str = "45 WW";
                            break;
                        case "2":
                            str = "Spillthrough";
                            break;
                    }

                    base_co.Nodes.Add(make_TreeNode("Opening type: " + str,
                            lfPrefix + "--BaseCotype", _equals));

                    makeTable(base_co, lfPrefix, tableDValues, tableSValues, 59);
                    LfTree.Nodes.Add(base_co);

                    // add Velo to tn
                    velo_CO = make_TreeNode("Velocity distribution coefficient", lfPrefix + "--VDC", _equals);

                    velo_CO.Nodes.Add(make_TreeNode("Use default: " + (member.lossUSBPR_Velo ? "true" : "false"),
                            lfPrefix + "--VDCdef", _equals));
                    makeTable(velo_CO, lfPrefix, tableDValues, tableSValues, 60);
                    LfTree.Nodes.Add(velo_CO);
                }

                // add skew
                if (member.okSkewness)
                {
                    // Here only okSkewness decides, for both type 1 and type 8. The group holds
                    // the default flag, the raw angle and table 61.
                    skew = make_TreeNode("Skewness", lfPrefix + "--skew", _equals);
                    skew.Nodes.Add(make_TreeNode("Use default: " + (member.lossUSBPR_Skew ? "true" : "false"),
                            lfPrefix + "--skewdef", _equals));

                    skew.Nodes.Add(make_TreeNode("Angle: " + member.lossUSBPR_SkewAngle,
                            lfPrefix + "--skewangle", _equals));
                    makeTable(skew, lfPrefix, tableDValues, tableSValues, 61);
                    LfTree.Nodes.Add(skew);
                }

                // add eccentricity
                if (member.okEccentricity)
                {
                    // The eccentricity group for types 1 and 8 is gated only by okEccentricity and
                    // always holds one default row plus table 62.
                    eccen = make_TreeNode("Eccentricity", lfPrefix + "--Ecc", _equals);
                    eccen.Nodes.Add(make_TreeNode("Use default: " + (member.lossUSBPR_Eccen ? "true" : "false"),
                            lfPrefix + "--Eccdef", _equals));
                    makeTable(eccen, lfPrefix, tableDValues, tableSValues, 62);
                    LfTree.Nodes.Add(eccen);
                }

                // add o/c ratio
                if (member.type == 1)
                {
                    TreeNode LFOC = make_TreeNode("Opening/Contraction ratio", lfPrefix + "--OCR", _equals);
                    // The label is picked by whether lossUSBPR_DisCoef is 0.
                    LFOC.Nodes.Add(make_TreeNode("Ratio: " + (member.lossUSBPR_DisCoef == 0 ? "opening (M)" :
                        "contraction (m = (1-M))"), lfPrefix + "--OCRratio", _equals));
                    LfTree.Nodes.Add(LFOC);
                }

                // add piers
                if (member.okPiers)
                {
                    // For type 8, the Piers group holds only the blocked-waterway row. Type 1 adds
                    // the default flag, the named pier type and table 63 around that row.
                    piers = make_TreeNode("Piers", lfPrefix + "--Piers", _equals);

                    if (member.type == 1)
                        piers.Nodes.Add(make_TreeNode("Use default: " + (member.lossUSBPR_Pier ? "true" : "false"),
                                lfPrefix + "--Piersdef", _equals));

                    piers.Nodes.Add(make_TreeNode("Waterway blocked, bp: " + member.lossUSBPR_PierBp,
                            lfPrefix + "--Pierswaterway", _equals));

                    if (member.type == 1)
                    {
                        // Pier type codes 0 to 9 have names. Any other code keeps its digits, for
                        // example "Type: 12".
                        str = member.lossUSBPR_PierType.ToString();
                        switch (str)
                        {
                            case "0":
                                str = "Single cylinder";
                                break;
                            case "1":
                                str = "Twin cylinder 1";
                                break;
                            case "2":
                                str = "Twin cylinder 2";
                                break;
                            case "3":
                                str = "Series of cylinder";
                                break;
                            case "4":
                                str = "Single squared";
                                break;
                            case "5":
                                str = "Twin squared 1";
                                break;
                            case "6":
                                str = "Twin squared 2";
                                break;
                            case "7":
                                str = "Series of squared";
                                break;
                            case "8":
                                str = "Semicircular";
                                break;
                            case "9":
                                str = "Series of I-formed";
                                break;
                        }

                        piers.Nodes.Add(make_TreeNode("Type: " + str,
                                lfPrefix + "--PiersType", _equals));
                        makeTable(piers, lfPrefix, tableDValues, tableSValues, 63);
                    }
                    LfTree.Nodes.Add(piers);
                }

                // add resistance
                tn1 = make_TreeNode("Resistance", lfPrefix + "--Resistance", _equals);

                // Resistance and Coefficients are added for every type-1 and type-8 bridge. Their
                // values are shown as stored, with no UnitConversion.
                tn1.Nodes.Add(make_TreeNode("Type: " + (member.lossUSBPR_ResistType == 0 ? "Manning (M)" :
                    "Manning (n)"), lfPrefix + "--ResistanceType", _equals));
                tn1.Nodes.Add(make_TreeNode("Value: " + member.lossUSBPR_ResistValue , lfPrefix + "--ResistanceValue", _equals));

                LfTree.Nodes.Add(tn1);


                // add coef
                tn1 = make_TreeNode("Coefficients", lfPrefix + "--coeff", _equals);
                tn1.Nodes.Add(make_TreeNode("Contraction Loss: " + member.lossUSBPR_ContLoss, lfPrefix + "--coeffCL", _equals));
                tn1.Nodes.Add(make_TreeNode("Expansion Loss: " + member.lossUSBPR_ExpLoss, lfPrefix + "--coeffEL", _equals));
                LfTree.Nodes.Add(tn1);


                topTree.Nodes.Add(LfTree);
            }



            // Types 3, 4, 6 and 7 get a Geometry group with the converted opening width. The block
            // runs after the type 0, 1 and 8 geometry, which never applies to these types, so
            // there is at most one Geometry node.
            if (member.type == 3 || member.type == 4 || member.type == 6 || member.type == 7)
            {
                // Geometry
                tnwGeo = make_TreeNode("Geometry", lfPrefix + "--Geometry", _equals);
                tnwGeo.Nodes.Add(make_TreeNode("Opening width, b: " + UnitConversion(member.geoBiery_OpenWidth, 0), lfPrefix + "--geowidth", _equals));

                // Arch details appear only for types 3 and 4. The number of arches is shown raw,
                // while the three levels and the radius go through UnitConversion.
                if (member.type == 3 || member.type == 4)
                {
                    tnwGeo.Nodes.Add(make_TreeNode("Number of arches: " + member.geoBiery_Arches,
                            lfPrefix + "--geonumarch", _equals));
                    tnwGeo.Nodes.Add(make_TreeNode("Bottom of arch curvature: " + UnitConversion(member.geoBiery_LevelBottom, 0),
                            lfPrefix + "--geobotarchcurv", _equals));
                    tnwGeo.Nodes.Add(make_TreeNode("Top of arch curvature: " + UnitConversion(member.geoBiery_LevelTop, 0),
                            lfPrefix + "--geotoparchcurv", _equals));
                    tnwGeo.Nodes.Add(make_TreeNode("Radius of arch curvature: " + UnitConversion(member.geoBiery_Radius, 0),
                            lfPrefix + "--geoardarchcurv", _equals));
                }
                topTree.Nodes.Add(tnwGeo);
            }

            if (member.type == 3 || member.type == 4 || member.type == 6 || member.type == 7)
            {
                // The Loss Factors layout for types 3, 4, 6 and 7 always starts with the
                // discharge-coefficient default row.
                LfTree = make_TreeNode("Loss Factors", lfPrefix + "--LF", _equals);
                LfTree.Nodes.Add(make_TreeNode("Coefficient of Discharge, Use default: " + (member.lossBiery_CoefDis ? "true" : "false"),
                        lfPrefix + "--DisCo", _equals));

                // The pier type row appears only for types 6 and 7, the two pier methods. Codes
                // outside 0 to 5 keep their digits.
                if (member.type == 6 || member.type == 7)
                {
                    str = member.lossBiery_Piers.ToString();

                    switch (str)
                    {
                        case "0":
                            str = "Squared";
                            break;
                        case "1":
                            str = "Semicircular";
                            break;
                        case "2":
                            str = "Triangular";
                            break;
                        case "3":
                            str = "Twin cylinder 1";
                            break;
                        case "4":
                            str = "Twin cylinder 2";
                            break;
                        case "5":
                            str = "Lens-shaped";
                            break;
                    }

                    LfTree.Nodes.Add(make_TreeNode("Type of piers: " + str, lfPrefix + "--PierType", _equals));
                }

                LfTree.Nodes.Add(make_TreeNode("Opening/Contraction ratio: " + (member.lossBiery_DisCoef == 0 ?
                        "M" : "m = (1-M)"), lfPrefix + "--OpConRatio", _equals));

                // Exactly one table is added per type: 64 for type 3, 65 for type 4, 66 for type 6
                // and 69 for type 7.
                if (member.type == 3)
                    makeTable(LfTree, lfPrefix, tableDValues, tableSValues, 64);
                else if (member.type == 4)
                    makeTable(LfTree, lfPrefix, tableDValues, tableSValues, 65);
                else if (member.type == 6)
                    makeTable(LfTree, lfPrefix, tableDValues, tableSValues, 66);
                else if (member.type == 7)
                    makeTable(LfTree, lfPrefix, tableDValues, tableSValues, 69);

                topTree.Nodes.Add(LfTree);
            }

            // Submerged Data is built only for type 2, so it never sits next to a Geometry or Loss
            // Factors group.
            if (member.type == 2)
            {
                submerged = make_TreeNode("Submerged Data", lfPrefix + "submerged", _equals);

                submerged.Nodes.Add(make_TreeNode("Channel Width: " + UnitConversion(member.channelWidth, 0), "(D1)"
                        + lfPrefix + "--Channel Width", _equals));
                // Section area is the only value in this method passed to UnitConversion with a
                // second argument of 1 rather than 0. The drag coefficient below is shown
                // unconverted.
                submerged.Nodes.Add(make_TreeNode("Section Area: " + UnitConversion(member.sectionArea, 1), "(D1)"
                        + lfPrefix + "--Section Area", _equals));
                submerged.Nodes.Add(make_TreeNode("Drag Coefficient: " + member.dragCoef, "(D1)"
                        + lfPrefix + "--Drag Coefficient", _equals));

                topTree.Nodes.Add(submerged);
            }

            if (member.type == 5)
            {
                // D'Aubuisson Data is built only for type 5. cConst is shown raw, and the two
                // widths are converted.
                d_aub = make_TreeNode("D'Aubuisson Data", lfPrefix + "D'Aub", _equals);

                d_aub.Nodes.Add(make_TreeNode("cConst: " + member.cConst, "(D1)" + lfPrefix + "--cConst", _equals));
                d_aub.Nodes.Add(make_TreeNode("Upstream Width: " + UnitConversion(member.upstreamWidth, 0), "(D1)"
                        + lfPrefix + "--Upstream Width", _equals));
                d_aub.Nodes.Add(make_TreeNode("Total Width: " + UnitConversion(member.totalWidth, 0), "(D1)"
                        + lfPrefix + "--Total Width", _equals));

                topTree.Nodes.Add(d_aub);
            }

            // This group is gated only by okSubmergence, not by type. It can therefore appear for
            // types 2 and 5 as well, even though no Options node lists it for them.
            if (member.okSubmergence)
            {
                submergence = make_TreeNode("Submergence:", lfPrefix + "--submergence", _equals);

                // Mode codes outside 0 to 2 keep their digits in the Mode row.
                str = member.submergenceMode.ToString();
                switch (str)
                {
                    case "0":
                        str = "FHWA WSPRO";
                        break;
                    case "1":
                        str = "MIKE11 culvert";
                        break;
                    case "2":
                        str = "Energy Equation";
                        break;
                }
                submergence.Nodes.Add(make_TreeNode("Mode: " + str, lfPrefix + "--submergenceMode", _equals));
                // Mode 1 adds the culvert row number before the bottom level, which is shown in
                // every mode.
                if (member.submergenceMode == 1)
                {
                    submergence.Nodes.Add(make_TreeNode("Culvert No.: " + member.culvertRow,
                            lfPrefix + "--submergenceCulvertNo", _equals));
                }
                submergence.Nodes.Add(make_TreeNode("Bridge Level (bottom): " + UnitConversion(member.submergenceLevelBottom, 0),
                        "(D1)" + lfPrefix + "--submergenceBridgelevelB", _equals));
                // Mode 0 adds the default flag, the deck discharge coefficient and table 70. Mode
                // 2 adds the contraction and expansion losses. Any other mode ends after the
                // bottom level.
                if (member.submergenceMode == 0)
                {
                    submergence.Nodes.Add(make_TreeNode("Use Default: " + (member.submergenceUseDef ? "true" : "false"),
                            lfPrefix + "--submergencedefault", _equals));
                    submergence.Nodes.Add(make_TreeNode("Coef of Discharge: " + member.submergenceCoefDeckCoefDis,
                            lfPrefix + "--submergencecoefDis", _equals));
                    makeTable(submergence, lfPrefix, tableDValues, tableSValues, 70);
                }
                else if (member.submergenceMode == 2)
                {
                    submergence.Nodes.Add(make_TreeNode("Contraction Loss: " + member.submergenceCoefDeckContLoss,
                            lfPrefix + "--submergencecontloss", _equals));
                    submergence.Nodes.Add(make_TreeNode("Expansion Loss: " + member.submergenceCoefDeckExpLoss,
                            lfPrefix + "--submergenceexploss", _equals));
                }
                topTree.Nodes.Add(submergence);
            }

            // Overflow is gated only by okOverflow and follows the same mode pattern as
            // submergence, with a weir row for mode 1 and the top level shown in every mode.
            if (member.okOverflow)
            {
                overflow = make_TreeNode("Overflow", lfPrefix + "--Overflow", _equals);
                str = member.overflowMode.ToString();
                switch (str)
                {
                    case "0":
                        str = "FHWA WSPRO";
                        break;
                    case "1":
                        str = "MIKE11 weir";
                        break;
                    case "2":
                        str = "Energy Equation";
                        break;
                }
                overflow.Nodes.Add(make_TreeNode("Mode: " + str, lfPrefix + "--OverflowMode", _equals));
                // The weir row number is shown as stored, only when the mode is 1.
                if (member.overflowMode == 1)
                    overflow.Nodes.Add(make_TreeNode("Weir No.: " + member.weirRow, lfPrefix + "--OverflowWeirNo", _equals));
                overflow.Nodes.Add(make_TreeNode("Bridge Level (top): " + UnitConversion(member.overflowLevelTop, 0),
                        "(D1)" + lfPrefix + "--OverflowBridgelevelT", _equals));

                if (member.overflowMode == 0)
                {
                    overflow.Nodes.Add(make_TreeNode("Length: " + UnitConversion(member.overflowLength, 0), "(D1)" +
                            lfPrefix + "--Overflowlength", _equals));
                    overflow.Nodes.Add(make_TreeNode("Use Default Discharge Coef: " + (member.overflowUseDef ? "true" : "false"),
                            lfPrefix + "--Overflowdefault", _equals));

                    // The surface row appears only when the default discharge coefficient is used.
                    // It shows "Paved" for 0 and "Gravel" for any other value.
                    if (member.overflowUseDef)
                        overflow.Nodes.Add(make_TreeNode("Surface: " + (member.overflowSurface == 0 ? "Paved" : "Gravel"),
                                lfPrefix + "--Overflowsurface", _equals));


                    // The three overflow tables, 71, 72 and 73, are added in that order in mode 0
                    // whether or not the default flag is set.
                    makeTable(overflow, lfPrefix, tableDValues, tableSValues, 71);
                    makeTable(overflow, lfPrefix, tableDValues, tableSValues, 72);
                    makeTable(overflow, lfPrefix, tableDValues, tableSValues, 73);
                }
                topTree.Nodes.Add(overflow);
            }

            // The subtree is attached only after all children are built, so the parent gains the
            // complete bridge node in a single add.
            Parent.Nodes.Add(topTree);
            return topTree;
        } //write_MIKE11_Bridge_to_Tree
    } //TreeInterfacer
} //EvnoMex
