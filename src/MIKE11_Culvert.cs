/*
 * Builds one culvert from a [culvert_data] section. Shared readers supply location and reservoir,
 * the Attributes line fills the hydraulic values by position, [Geometry] gives the section shape
 * and [Flow_Conditions] gives five numeric tables.
 */
using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>A [culvert_data] of [STRUCTURE_MODULE] &gt; [CULVERTS].</summary>
    internal class MIKE11_Culvert
    {
        public string branchName, label, topoId;
        public double chainage, horizOffset;
        public double upStreamInvert, dnStreamInvert, length, mannings_n;
        public int number, valve, geometryType;
        public sbyte sectionType;
        public double rectangularWidth, rectangularHeight, circularDiameter;
        public int nIrregularLevelWidth;
        public double[] irregularLevels, irregularWidths;
        public double[] headLossFactors;
        public byte structureType, storageType;
        public double applyXY, initArea;
        public double[] coordXY;
        public double[][] elevationData;
        public double[][] QHP, QHN, HP, OPF, ONF;

        public MIKE11_Culvert(PFSSection s)
        {
            MIKE11_NWK_file.ReadLocation(s, out branchName, out chainage, out label, out topoId);
            // The returned int StructureType is cast to byte for this class's field.
            structureType = (byte)MIKE11_NWK_file.ReadReservoir(s, out storageType, out applyXY, out coordXY, out initArea, out elevationData);
            horizOffset = s.Get<double>("HorizOffset");
            headLossFactors = s.D("HeadLossFactors");

            // Attributes = upstreamInvert, downstreamInvert, length, manningN, number, valve, sectionType
            upStreamInvert = s.Get<double>("Attributes", 0);
            dnStreamInvert = s.Get<double>("Attributes", 1);
            length = s.Get<double>("Attributes", 2);
            mannings_n = s.Get<double>("Attributes", 3);
            number = s.Get<int>("Attributes", 4);
            valve = s.Get<int>("Attributes", 5);
            // A value outside the sbyte range makes the conversion throw OverflowException.
            sectionType = s.Get<sbyte>("Attributes", 6);

            PFSSection geometry = s.Section("Geometry");
            // Every shape field is read whatever Type says; fields of a shape whose keywords are
            // absent read 0.
            geometryType = geometry.Get<int>("Type");
            rectangularWidth = geometry.Get<double>("Rectangular", 0);
            rectangularHeight = geometry.Get<double>("Rectangular", 1);
            circularDiameter = geometry.Get<double>("Cicular_Diameter");
            irregularLevels = geometry.Section("Irregular").Column<double>("Data", 0);
            irregularWidths = geometry.Section("Irregular").Column<double>("Data", 1);
            // Levels and widths come from the same Data lines, so both arrays and the count share
            // one length.
            nIrregularLevelWidth = irregularLevels.Length;

            PFSSection flow = s.Section("Flow_Conditions");
            // Each table is the rows of its Data lines; a missing subsection gives an empty array,
            // not null, unlike elevationData.
            QHP = flow.Section("QHRelations_Positive_Flow").DRows("Data");
            QHN = flow.Section("QHRelations_Negative_Flow").DRows("Data");
            HP = flow.Section("Hydraulic_Parameters").DRows("Data");
            OPF = flow.Section("OrificeCoef_Positive_Flow").DRows("Data");
            ONF = flow.Section("OrificeCoef_Negative_Flow").DRows("Data");
        }
    }
}
