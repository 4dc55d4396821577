/*
 * Builds one bridge from a [bridge_data] section, mostly through PFSSection.Fill, which matches
 * each keyword to a field named prefix + keyword with case ignored. Each subsection is filled with
 * its own prefix. The [One], [Left] and [Right] subsections of [GeoFHWA] and [LossFHWA] add the
 * side name to that prefix, so one keyword name can land in several fields. A section or keyword
 * the file lacks leaves its fields at 0, false or null. The few values whose keyword does not fit
 * the prefix scheme are read by name.
 */
using System.Collections.Generic;
using System.Linq;
using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>
    /// A [bridge_data] of [STRUCTURE_MODULE] &gt; [BRIDGE]. A field is named after its section's
    /// prefix and its keyword, e.g. [GeoFHWA] &gt; [Left] OpeningNb is geoFHW_LeftOpeningNb.
    /// </summary>
    internal class MIKE11_Bridge
    {
        public string branchName, label, topoId;
        public double chainage, horizOffset;
        public int type;

        public bool okSubmergence, okOverflow, okSkewness, okEccentricity, okMultiWayOpen, okAsymmOpen,
            okSpurDykes, okPiers, okPiersPiles;

        public int submergenceMode, culvertRow;
        public double submergenceLevelBottom, submergenceCoefDeckContLoss, submergenceCoefDeckExpLoss,
            submergenceCoefDeckCoefDis;
        public bool submergenceUseDef;

        public int overflowMode, overflowSurface, weirRow;
        public double overflowLevelTop, overflowLength;
        public bool overflowUseDef;

        public double geoFHW_OneOpeningNb, geoFHW_OneEmbSlope1, geoFHW_OneWaterLength, geoFHW_OneAtLevel,
            geoFHW_LeftOpeningNb, geoFHW_LeftEmbSlope1, geoFHW_LeftWaterLength, geoFHW_LeftAtLevel,
            geoFHW_RightOpeningNb, geoFHW_RightEmbSlope1, geoFHW_RightWaterLength, geoFHW_RightAtLevel;
        public double geoFHW_Datum, geoFHW_StagDown, geoFHW_StagUp, geoFHW_Slope, geoFHW_DatumDown;
        public bool geoFHW_StagPt, geoFHW_UseSlope;
        public int nXZResMark, nXZResMarkDown;
        public double[] aXZResMarkX, aXZResMarkZ, aXZResMarkR, aXZResMarkM,
            aXZResMarkDownX, aXZResMarkDownZ, aXZResMarkDownR, aXZResMarkDownM;

        public bool lossFHWA_OneAveD, lossFHWA_OneBaco, lossFHWA_OneEmba, lossFHWA_OneEntr, lossFHWA_OneFrou,
            lossFHWA_OneSpur, lossFHWA_OneWing;
        public double lossFHWA_OneEntAngle, lossFHWA_OneEntRad, lossFHWA_OneEntWidth, lossFHWA_OneSpurAngle,
            lossFHWA_OneSpurLeng, lossFHWA_OneSpurOff, lossFHWA_OneWingAngle;
        public int lossFHWA_OneEntType, lossFHWA_OneSpurType;
        public bool lossFHWA_LeftAveD, lossFHWA_LeftBaco, lossFHWA_LeftEmba, lossFHWA_LeftEntr, lossFHWA_LeftFrou,
            lossFHWA_LeftSpur, lossFHWA_LeftWing;
        public double lossFHWA_LeftEntAngle, lossFHWA_LeftEntRad, lossFHWA_LeftEntWidth, lossFHWA_LeftSpurAngle,
            lossFHWA_LeftSpurLeng, lossFHWA_LeftSpurOff, lossFHWA_LeftWingAngle;
        public int lossFHWA_LeftEntType, lossFHWA_LeftSpurType;
        public bool lossFHWA_RightAveD, lossFHWA_RightBaco, lossFHWA_RightEmba, lossFHWA_RightEntr, lossFHWA_RightFrou,
            lossFHWA_RightSpur, lossFHWA_RightWing;
        public double lossFHWA_RightEntAngle, lossFHWA_RightEntRad, lossFHWA_RightEntWidth, lossFHWA_RightSpurAngle,
            lossFHWA_RightSpurLeng, lossFHWA_RightSpurOff, lossFHWA_RightWingAngle;
        public int lossFHWA_RightEntType, lossFHWA_RightSpurType;
        public bool lossFHWA_Eccen, lossFHWA_Pier;
        public int lossFHWA_DisCoef, lossFHWA_PierType, lossFHWA_ResistType;
        public double lossFHWA_PierBp, lossFHWA_ResistValue, lossFHWA_Skew;

        public bool lossUSBPR_Baco, lossUSBPR_Velo, lossUSBPR_Skew, lossUSBPR_Eccen, lossUSBPR_Pier;
        public int lossUSBPR_OpenType, lossUSBPR_DisCoef, lossUSBPR_PierType, lossUSBPR_ResistType;
        public double lossUSBPR_SkewAngle, lossUSBPR_PierBp, lossUSBPR_ResistValue, lossUSBPR_ContLoss, lossUSBPR_ExpLoss;

        public double geoBiery_LevelBottom, geoBiery_LevelTop, geoBiery_OpenWidth, geoBiery_Radius;
        public int geoBiery_Arches;
        public int lossBiery_Piers, lossBiery_DisCoef;
        public bool lossBiery_CoefDis;

        public double channelWidth, sectionArea, dragCoef, cConst, upstreamWidth, totalWidth;

        public List<double[][]> tableValuesD;
        public List<string[][]> tableValuesS;

        public MIKE11_Bridge(PFSSection s)
        {
            // Keywords of the bridge section itself fill fields named exactly like them, so a
            // HorizOffset keyword would set horizOffset; keywords with no matching field are
            // skipped.
            s.Fill(this, "");
            // No field is named ID, so Fill cannot set the label and it is read explicitly.
            label = s.Get<string>("ID");
            // [Options] flags take the "ok" prefix, so a Piers keyword there sets okPiers.
            s.Section("Options").Fill(this, "ok");

            PFSSection submergence = s.Section("Submergence");
            submergence.Fill(this, "submergence");
            // The deck coefficients sit one level deeper and extend the prefix, so ContLoss in
            // [Submergence] > [CoefDeck] sets submergenceCoefDeckContLoss.
            submergence.Section("CoefDeck").Fill(this, "submergenceCoefDeck");
            // CulvertRow and WeirRow have fields without their section's prefix, so Fill cannot
            // reach them and they are read by name.
            culvertRow = submergence.Get<int>("CulvertRow");
            s.Section("Overflow").Fill(this, "overflow");
            weirRow = s.Section("Overflow").Get<int>("WeirRow");

            PFSSection geo = s.Section("GeoFHWA"), loss = s.Section("LossFHWA");
            geo.Fill(this, "geoFHW_");
            loss.Fill(this, "lossFHWA_");
            // The same Spur keyword in [One], [Left] and [Right] of [LossFHWA] sets
            // lossFHWA_OneSpur, lossFHWA_LeftSpur and lossFHWA_RightSpur; a missing side fills
            // nothing.
            foreach (string side in new[] { "One", "Left", "Right" })
            {
                geo.Section(side).Fill(this, "geoFHW_" + side);
                loss.Section(side).Fill(this, "lossFHWA_" + side);
            }
            // Row = x, z, resistance, marker
            PFSSection up = geo.Section("XZResMark"), down = geo.Section("XZResMarkDown");
            aXZResMarkX = up.Column<double>("Row", 0);
            aXZResMarkZ = up.Column<double>("Row", 1);
            aXZResMarkR = up.Column<double>("Row", 2);
            aXZResMarkM = up.Column<double>("Row", 3);
            // All four columns come from the same Row lines, so they share one length and the
            // count is that length; a row shorter than four values gets 0 in the columns it lacks.
            nXZResMark = aXZResMarkX.Length;
            aXZResMarkDownX = down.Column<double>("Row", 0);
            aXZResMarkDownZ = down.Column<double>("Row", 1);
            aXZResMarkDownR = down.Column<double>("Row", 2);
            aXZResMarkDownM = down.Column<double>("Row", 3);
            nXZResMarkDown = aXZResMarkDownX.Length;

            s.Section("LossUSBPR").Fill(this, "lossUSBPR_");
            s.Section("GeoBiery").Fill(this, "geoBiery_");
            s.Section("LossBiery").Fill(this, "lossBiery_");

            PFSSection[] tables = s.Section("Tables").All("Table");
            // Both lists stay null when [Tables] holds no [Table]. Otherwise they run in parallel
            // with one entry per table: a numeric cell is its number in tableValuesD and null in
            // tableValuesS, while a text cell is 0 in tableValuesD and its string in tableValuesS.
            if (tables.Length > 0)
            {
                tableValuesD = tables.Select(t => t.DRows("Row")).ToList();
                tableValuesS = tables.Select(t => t.SRows("Row")).ToList();
            }
        }
    }
}
