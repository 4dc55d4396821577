/*
 * Builds one weir from a [weir_data] section. Shared readers give location and reservoir, and the
 * item's Attributes line gives type and valve. [Geometry] supplies the datum and the level-width
 * table, and [QH_Relations] supplies six parallel columns.
 */
using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>A [weir_data] of [STRUCTURE_MODULE] &gt; [WEIR].</summary>
    internal class MIKE11_Weir
    {
        public string branchName, label, topoId;
        public double chainage, horizOffset;
        public sbyte type, geometryType;
        public int valve;
        public double[] headLossFactors, weirFormulaParam, weirFormula2Param, weirFormula3Param;
        public double geometryDatum;
        public int nGeometryLevelWidth;
        public double[] geometryLevels, geometryWidths;
        public byte structureType, storageType;
        public double applyXY, initArea;
        public double[] coordXY;
        public double[][] elevationData;
        public double[] Qs, H_Pos, H_Neg, H_Weir, Width, Area;

        public MIKE11_Weir(PFSSection s)
        {
            MIKE11_NWK_file.ReadLocation(s, out branchName, out chainage, out label, out topoId);
            // The int StructureType is cast to byte for this class's field.
            structureType = (byte)MIKE11_NWK_file.ReadReservoir(s, out storageType, out applyXY, out coordXY, out initArea, out elevationData);
            horizOffset = s.Get<double>("HorizOffset");
            headLossFactors = s.D("HeadLossFactors");
            type = s.Get<sbyte>("Attributes", 0);
            valve = s.Get<int>("Attributes", 1);
            weirFormulaParam = s.D("WeirFormulaParam");
            weirFormula2Param = s.D("WeirFormula2Param");
            weirFormula3Param = s.D("WeirFormula3Param");

            PFSSection geometry = s.Section("Geometry");
            // This Attributes line belongs to [Geometry], not to the weir section read above: its
            // value 0 is the geometry type and its value 1 the datum.
            geometryType = geometry.Get<sbyte>("Attributes", 0);
            geometryDatum = geometry.Get<double>("Attributes", 1);
            geometryLevels = geometry.Section("Level_Width").Column<double>("Data", 0);
            geometryWidths = geometry.Section("Level_Width").Column<double>("Data", 1);
            // Levels and widths come from the same Data lines, so both arrays and the count share
            // one length.
            nGeometryLevelWidth = geometryLevels.Length;

            // Data = Q, hPositive, hNegative, hWeir, width, area
            PFSSection qh = s.Section("QH_Relations");
            // All six columns read the same Data lines in order, so row k of each array is line k;
            // a line shorter than six values gives 0 in the columns it lacks.
            Qs = qh.Column<double>("Data", 0);
            H_Pos = qh.Column<double>("Data", 1);
            H_Neg = qh.Column<double>("Data", 2);
            H_Weir = qh.Column<double>("Data", 3);
            Width = qh.Column<double>("Data", 4);
            Area = qh.Column<double>("Data", 5);
        }
    }
}
