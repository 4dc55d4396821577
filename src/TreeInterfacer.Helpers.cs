/*
 * Turns reservoir, flow, opening and table data into labeled TreeNode branches, and reads
 * reservoir values back out of that node text. The builders write "Label: value" text and names
 * built from a designation and a suffix through make_TreeNode. The readers find nodes by those
 * names and cut values out of the text after ": ", so the text layout acts as a contract between
 * writer and reader. UnitConversion is shared by both sides: codes 0-2 turn lengths, areas and
 * volumes into display units when writing, and codes 3-5 turn them back when reading, unless
 * _metric is set; results are always rounded.
 */
using System;
using System.Windows.Forms;


namespace EvnoMex
{
    internal partial class TreeInterfacer
    {
        /// <summary>
        /// Builds a "Reservoir Data" node whose children are named designation plus a suffix, which
        /// is how ReservoirData and dataRipS find them later. Coordinates and elevations go through
        /// code 0. Storage type 0 (Elevation-Volume) adds an initial-area row and makes each
        /// elevation row carry a volume converted with code 2. Other storage types write the second
        /// column unconverted under "Area:".
        /// </summary>
        private TreeNode ReservoirNode(string designation, byte storageType, double applyXY, double[] coordXY, double initArea, double[][] elevationData)
        {
            TreeNode tn = make_TreeNode("Reservoir Data", designation + "--ResvData", _equals);

            // Default label, switched to "Volume: " for storage type 0; the label later decides
            // whether the second column is converted.
            string vol = "Area: ";

            tn.Nodes.Add(make_TreeNode("Storage Type: " + (storageType == 0 ? "Elevation-Volume" : "Elevation-Area"), designation + "--StoreType", _equals));
            tn.Nodes.Add(make_TreeNode("Apply XY: " + (applyXY == 0.0 ? "false" : "true"), designation + "--ApplyXY", _equals));
            // The coordinate row is added only when applyXY is exactly 1.0, and its "X: a,Y: b"
            // text is what ReservoirData parses back.
            if (applyXY == 1.0)
                tn.Nodes.Add(make_TreeNode("X: " + UnitConversion(coordXY[0], 0) + ",Y: " + UnitConversion(coordXY[1], 0), "(D2)" + designation + "--CoordXY", _equals));
            if (storageType == 0)
            {
                tn.Nodes.Add(make_TreeNode("Initial Area: " + initArea, "(D1)" + designation + "--InitArea", _equals));
                vol = "Volume: ";
            }
            if (elevationData != null)
            {
                TreeNode tnElev = make_TreeNode("Elevation Data", designation + "--Elev", _equals);
                // Each row is read as [elevation, volume-or-area], so every row needs at least two
                // entries; row names carry the index, e.g. "...--ElevData 0".
                for (int i = 0; i < elevationData.Length; i++)
                    tnElev.Nodes.Add(make_TreeNode("Elevation: " + UnitConversion(elevationData[i][0], 0) + "," + vol + (vol.Equals("Volume: ", StringComparison.InvariantCultureIgnoreCase) ? UnitConversion(elevationData[i][1], 2) : elevationData[i][1]), "(D2)" + designation + "--ElevData " + i, _equals));
                tn.Nodes.Add(tnElev);
            }

            return tn;
        }

        /// <summary>
        /// Reverses ReservoirNode. Every output starts at zero or null and stays so when Resv's
        /// text contains "Missing". elev is passed separately and is read only when it is non-null
        /// and its text lacks "Missing".
        /// </summary>
        private void ReservoirData(TreeNode Resv, TreeNode elev, string designation, out byte storageType, out double applyXY, out double[] coordXY, out double initArea, out double[][] elevationData)
        {
            storageType = 0;
            applyXY = 0;
            coordXY = null;
            initArea = 0;
            elevationData = null;

            if (!Resv.Text.Contains("Missing"))
            {
                // dataRipS with ":" and offset 2 yields the text after ": "; any storage text
                // other than "Elevation-Volume" maps to 1.
                storageType = dataRipS(Resv, designation + "--StoreType", ":", 2).Equals("Elevation-Volume", StringComparison.InvariantCultureIgnoreCase) ? (byte)0 : (byte)1;
                // Any text other than "false" counts as 1.
                applyXY = dataRipS(Resv, designation + "--ApplyXY", ":", 2).Equals("false", StringComparison.InvariantCultureIgnoreCase) ? 0 : 1;

                string temp;
                int i;
                double[] temp2;
                if (applyXY == 1)
                {
                    temp = recFindNode(Resv, "(D2)" + designation + "--CoordXY", false).Text;
                    coordXY = new double[2];
                    // Parses "X: a,Y: b": the X value starts two characters after the first ':'
                    // and ends at the first ',', the Y value starts four after that ','; this
                    // relies on the exact layout written by ReservoirNode.
                    coordXY[0] = UnitConversion(Convert.ToDouble(temp.Substring(temp.IndexOf(":") + 2, temp.IndexOf(",") - (temp.IndexOf(":") + 2))), 3);
                    coordXY[1] = UnitConversion(Convert.ToDouble(temp.Substring(temp.IndexOf(",") + 4)), 3);
                }
                else
                    coordXY = new double[2];
                // When applyXY is not 1, coordXY is still a zeroed two-element array rather than
                // null. The initial area is read raw, matching ReservoirNode, which writes it
                // unconverted.
                if (storageType == 0)
                    initArea = dataRipD(Resv, designation + "--InitArea", ":", 2);
                else
                    initArea = 0;
                if (elev != null)
                {
                    if (!elev.Text.Contains("Missing"))
                    {
                        // One row per child node, in child order.
                        elevationData = new double[elev.Nodes.Count][];
                        for (i = 0; i < elev.Nodes.Count; i++)
                        {
                            temp = elev.Nodes[i].Text.Substring(0, elev.Nodes[i].Text.IndexOf(","));
                            temp2 = new double[2];
                            temp2[0] = UnitConversion(Convert.ToDouble(temp.Substring(temp.IndexOf(":") + 2)), 3);
                            temp = elev.Nodes[i].Text.Substring(elev.Nodes[i].Text.IndexOf(","));
                            temp2[1] = storageType == 0 ? UnitConversion(Convert.ToDouble(temp.Substring(temp.IndexOf(":") + 2)), 5) : Convert.ToDouble(temp.Substring(temp.IndexOf(":") + 2));
                            elevationData[i] = temp2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts between metric and imperial (codes 0-2 multiply metric to feet-based units for
        /// display, 3-5 divide back) and then rounds; when _metric is set only the rounding
        /// applies. Any other unit code leaves the value unconverted but still rounded; without a code
        /// the value is a length (code 0).
        /// </summary>
        private double UnitConversion(double value, byte unit = 0)
        {
            switch (unit)
            {
                case 0:
                    value = _metric ? value : value * _meters_2_feet;
                    break;
                case 1:
                    value = _metric ? value : value * _meters2_2_feet2;
                    break;
                case 2:
                    value = _metric ? value : value * _meters3_2_feet3;
                    break;
                case 3:
                    value = _metric ? value : value / _meters_2_feet;
                    break;
                case 4:
                    value = _metric ? value : value / _meters2_2_feet2;
                    break;
                case 5:
                    value = _metric ? value : value / _meters3_2_feet3;
                    break;
            }
            // The rounding precision comes from the string form of the already converted value.
            string strValue = value.ToString();
            int psnDecs;
            if (strValue.Contains("."))
            {
                // Keeps about nine significant characters: with "12.345678901" the point is at
                // index 2, so up to 7 decimals are kept; a billion or more keeps none.
                psnDecs = Math.Max(0, 9 - strValue.IndexOf("."));
                // For long strings, rounding is cut before a run of '9's that ends the kept
                // decimals, which trims float noise such as "...4999999" left by conversion; kept
                // decimals that are all 9 yield 0 decimals.
                if (strValue.Length > 10)
                    psnDecs = strValue.Substring(strValue.IndexOf(".") + 1, psnDecs).TrimEnd('9').Length;
            }
            else
                psnDecs = 0;
            // Example: 3.28083989501312 is longer than 10 characters with the point at index 1, so
            // 8 decimals "28083989" are taken; trimming the trailing 9 leaves 7, and the result is
            // 3.2808399.
            return Math.Round(value, psnDecs);
        }

        private string parse_Br_Ch(string Source, out double ch1)
        {
            string Bri_designation = Source.Substring(0, Source.IndexOf("(") - 1);
            ch1 = Convert.ToDouble(Source.Substring(Source.IndexOf(",") + 2));

            return Bri_designation;
        }

        /// <summary>
        /// Same name rule as parse_Br_Ch, with ch1 taken between '(' and '/' and ch2 between '/'
        /// and ')', e.g. "B2 (10/20)" gives "B2", 10 and 20.
        /// </summary>
        private string parse_Br_Ch2(string Source, out double ch1, out double ch2)
        {
            string Bri_designation = Source.Substring(0, Source.IndexOf("(") - 1);
            ch1 = Convert.ToDouble(Source.Substring(Source.IndexOf("(") + 1, Source.IndexOf("/") - Source.IndexOf("(") - 1));
            ch2 = Convert.ToDouble(Source.Substring(Source.IndexOf("/") + 1, Source.IndexOf(")") - Source.IndexOf("/") - 1));

            return Bri_designation;
        }

        /// <summary>
        /// Throws FormatException when the extracted text is not numeric.
        /// </summary>
        private double dataRipD(TreeNode node, string target, string index, int offset)
        {
            return Convert.ToDouble(dataRipS(node, target, index, offset));
        }

        /// <summary>
        /// Finds the node named target via recFindNode and returns its text from offset characters
        /// past the first occurrence of index, e.g. "Initial Area: 25" with ":" and 2 gives "25".
        /// If index is absent, IndexOf returns -1 and the substring starts at offset - 1.
        /// </summary>
        private string dataRipS(TreeNode node, string target, string index, int offset)
        {
            TreeNode temp = recFindNode(node, target, true);
            return temp.Text.Substring(temp.Text.IndexOf(index) + offset);
        }

        /// <summary>
        /// Pairs each positive value with its negative counterpart. A length of 6 gives three rows
        /// pairing i with i+3. Any other length is read as eight values with Bends, pairing i with
        /// i+4, so it needs at least eight entries. Values are written without UnitConversion.
        /// </summary>
        private void HLF_2_Tree(TreeNode current, double[] HLF, string designation)
        {
            if (HLF.Length == 6)
            {
                current.Nodes.Add(make_TreeNode("+ Inflow: " + HLF[0] + "  ,  - Inflow: " + HLF[3], "(D2)" + designation + "--+/- Inflow", _equals));
                current.Nodes.Add(make_TreeNode("+ Outflow: " + HLF[1] + "  ,  - Outflow: " + HLF[4], "(D2)" + designation + "--+/- Outflow", _equals));
                current.Nodes.Add(make_TreeNode("+ Free Overflow: " + HLF[2] + "  ,  - Free Overflow: " + HLF[5], "(D2)" + designation + "--+/- Free Overflow", _equals));
            }
            else
            {
                current.Nodes.Add(make_TreeNode("+ Inflow: " + HLF[0] + "  ,  - Inflow: " + HLF[4], "(D2)" + designation + "--+/- Inflow", _equals));
                current.Nodes.Add(make_TreeNode("+ Outflow: " + HLF[1] + "  ,  - Outflow: " + HLF[5], "(D2)" + designation + "--+/- Outflow", _equals));
                current.Nodes.Add(make_TreeNode("+ Free Overflow: " + HLF[2] + "  ,  - Free Overflow: " + HLF[6], "(D2)" + designation + "--+/- Free Overflow", _equals));
                current.Nodes.Add(make_TreeNode("+ Bends: " + HLF[3] + "  ,  - Bends: " + HLF[7], "(D2)" + designation + "--+/- Bends", _equals));
            }
        }

        /// <summary>
        /// prefix is placed in both the text and the name, so several openings under one parent get
        /// distinct names.
        /// </summary>
        private void WaterwayOpening(TreeNode parent, string prefix, string designation, double OpeningNb, double EmbSlope1, double WaterLength, double AtLevel)
        {
            string openingType = OpeningNb.ToString();
            switch (openingType)
            {
                case "0":
                    openingType = "I";
                    break;
                case "1":
                    openingType = "II";
                    break;
                case "2":
                    openingType = "III";
                    break;
                case "3":
                    openingType = "IV";
                    break;
            }
            parent.Nodes.Add(make_TreeNode(prefix + "Opening Type, " + prefix + ": " + openingType, designation + "--" + prefix + "openingType", _equals));
            // Type 0 writes only the length. Other types also add the slope (unconverted) and the
            // level, and only in that branch do the length and level names get the "(D1)" prefix.
            if (OpeningNb == 0)
                parent.Nodes.Add(make_TreeNode(prefix + "Waterway Length: " + UnitConversion(WaterLength, 0), designation + "--" + prefix + "waterway", _equals));
            else
            {
                parent.Nodes.Add(make_TreeNode(prefix + "Embankment slope: " + EmbSlope1, designation + "--" + prefix + "embslope", _equals));
                parent.Nodes.Add(make_TreeNode(prefix + "Waterway Length: " + UnitConversion(WaterLength, 0), "(D1)" + designation + "--" + prefix + "waterway", _equals));
                parent.Nodes.Add(make_TreeNode(prefix + "At level z: " + UnitConversion(AtLevel, 0), "(D1)" + designation + "--" + prefix + "atlevel", _equals));
            }
        }

        /// <summary>
        /// Detail rows appear only when Entr is true. Type 0 ("Corner") adds a radius; other types
        /// add a width and an angle. Radius and width pass through code 0, and the angle is written
        /// as is.
        /// </summary>
        private void LFER(TreeNode parent, string prefix, string designation, bool Entr, int EntType, double EntRad, double EntWidth, double EntAngle)
        {
            parent.Nodes.Add(make_TreeNode(prefix + "Use Default: " + (Entr ? "true" : "false"), designation + "--" + prefix + "LFERdef", _equals));
            if (Entr)
            {
                parent.Nodes.Add(make_TreeNode(prefix + "Type: " + (EntType == 0 ? "Corner" : "Wingwall"), designation + "--" + prefix + "LFERtype", _equals));
                if (EntType == 0)
                    parent.Nodes.Add(make_TreeNode(prefix + "Radius: " + UnitConversion(EntRad, 0), designation + "--" + prefix + "LFERradius", _equals));
                else
                {
                    parent.Nodes.Add(make_TreeNode(prefix + "Width: " + UnitConversion(EntWidth, 0), designation + "--" + prefix + "LFERwidth", _equals));
                    parent.Nodes.Add(make_TreeNode(prefix + "Angle: " + EntAngle, designation + "--" + prefix + "LFERangle", _equals));
                }
            }
        }

        /// <summary>
        /// Unlike LFER, the detail rows are added only when Spur is false. Type 0 gets an angle and
        /// other types get an offset; length and offset pass through code 0.
        /// </summary>
        private void LFSD(TreeNode parent, string prefix, string designation, bool Spur, int SpurType, double SpurLength, double SpurAngle, double SpurOff)
        {
            parent.Nodes.Add(make_TreeNode(prefix + "Use Default: " + (Spur ? "true" : "false"), designation + "--" + prefix + "LFSDdef", _equals));
            if (!Spur)
            {
                parent.Nodes.Add(make_TreeNode(prefix + "Type: " + (SpurType == 0 ? "Elliptical" : "Straight"), designation + "--" + prefix + "LFSDType", _equals));
                parent.Nodes.Add(make_TreeNode(prefix + "Length: " + UnitConversion(SpurLength, 0), designation + "--" + prefix + "LFSDLength", _equals));
                if (SpurType == 0)
                    parent.Nodes.Add(make_TreeNode(prefix + "Angle: " + SpurAngle, designation + "--" + prefix + "LFSDAngle", _equals));
                else
                    parent.Nodes.Add(make_TreeNode(prefix + "Offset: " + UnitConversion(SpurOff, 0), designation + "--" + prefix + "LFSDOffset", _equals));
            }
        }

        /// <summary>
        /// The angle row, unconverted, is added only when Wing is true.
        /// </summary>
        private void LFWW(TreeNode parent, string prefix, string designation, bool Wing, double WingAngle)
        {
            parent.Nodes.Add(make_TreeNode(prefix + "Use Default: " + (Wing ? "true" : "false"), designation + "--" + prefix + "LFWWdef", _equals));
            if (Wing)
            {
                parent.Nodes.Add(make_TreeNode(prefix + "Angle: " + WingAngle, designation + "--" + prefix + "LFWWAngle", _equals));
            }
        }

        /// <summary>
        /// Looks up table tableNum in parallel arrays. tableDA[index][0] holds {number, type,
        /// noci}, [3] holds the counts, [4] and [5] hold axis or value lists, and type 2 keeps grid
        /// rows from [6] on. tableSA[index] holds labels in [1] and [2], with the title in [2][1].
        /// </summary>
        private void makeTable(TreeNode parent, string designation, double[][][] tableDA, string[][][] tableSA, int tableNum)
        {
            int index = -1;
            for (int i = 0; i < tableDA.Length; i++)
            {
                if (tableDA[i][0][0] == tableNum)
                    index = i;
            }
            int type = Convert.ToInt32(tableDA[index][0][1]);
            int noci = Convert.ToInt32(tableDA[index][0][2]);
            string data = tableSA[index][1][0];
            string ys = null;
            if (type > 1)
                ys = tableSA[index][1][1];
            TreeNode tableNode = make_TreeNode(tableSA[index][2][1] + " (Table)", designation + "--" + tableNum, _equals);
            string value1 = tableSA[index][2][0];
            if (type == 1)
            {
                // Type 1 makes [3][0] row nodes, each labeled with [4][y] and holding the value
                // from [5][y].
                for (int y = 0; y < tableDA[index][3][0]; y++)
                {
                    TreeNode yNode = make_TreeNode(data + ": " + tableDA[index][4][y], tableNode.Name + "--y " + y, _equals);
                    yNode.Nodes.Add(make_TreeNode(value1 + ": " + tableDA[index][5][y], tableNode.Name + "--value1 " + y, _equals));
                    if (noci > 0)
                    {
                        for (int c = 1; c <= noci; c++)
                        {
                            // The noci companion tables must sit directly after the main table in
                            // both arrays; each one adds its own [2][0] label with its [5][y]
                            // value.
                            yNode.Nodes.Add(make_TreeNode(tableSA[index + c][2][0] + ": " + tableDA[index + c][5][y], tableNode.Name + "--value2 " + y, _equals));
                        }
                    }
                    tableNode.Nodes.Add(yNode);
                }
            }
            else if (type == 2)
            {
                // Type 2 is a grid with [3][1] rows and [3][0] columns. For example, counts {2,3}
                // give 3 row nodes with 2 column nodes each, and row 1, column 0 shows [7][0].
                for (int y = 0; y < tableDA[index][3][1]; y++)
                {
                    TreeNode yNode = make_TreeNode(data + ": " + tableDA[index][5][y], tableNode.Name + "--y " + y, _equals);
                    for (int x = 0; x < tableDA[index][3][0]; x++)
                    {
                        TreeNode xNode = make_TreeNode(ys + ": " + tableDA[index][4][x], tableNode.Name + "--x " + x, _equals);
                        xNode.Nodes.Add(make_TreeNode(value1 + ": " + tableDA[index][6 + y][x], tableNode.Name + "--xy " + y + "-j", _equals));
                        yNode.Nodes.Add(xNode);
                    }
                    tableNode.Nodes.Add(yNode);
                }
            }

            // Types other than 1 and 2 still add the titled table node, with no children.
            parent.Nodes.Add(tableNode);
        }
    }
}
