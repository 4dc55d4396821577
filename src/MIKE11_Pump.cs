/*
 * Builds one pump from a [pump_data] section, using the shared location and reservoir readers,
 * Fill for the PumpData_ fields and the QDH lines as paired columns.
 */
using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>A [pump_data] of [STRUCTURE_MODULE] &gt; [PUMPS].</summary>
    internal class MIKE11_Pump
    {
        public string branchName, label, topoId;
        public double chainage;
        public double[] controlParameters;
        public bool PumpData_okDischarge;
        public double PumpData_Discharge, PumpData_OutletLevel;
        public int nQDH;
        public double[] dH, q;
        public int structureType;
        public byte storageType;
        public double applyXY, initArea;
        public double[] coordXY;
        public double[][] elevationData;

        public MIKE11_Pump(PFSSection s)
        {
            MIKE11_NWK_file.ReadLocation(s, out branchName, out chainage, out label, out topoId);
            structureType = MIKE11_NWK_file.ReadReservoir(s, out storageType, out applyXY, out coordXY, out initArea, out elevationData);
            controlParameters = s.D("ControlParameters");
            // A Discharge keyword sets PumpData_Discharge and an OutletLevel keyword sets
            // PumpData_OutletLevel.
            s.Fill(this, "PumpData_");
            // QDH = dH, q
            dH = s.Column<double>("QDH", 0);
            q = s.Column<double>("QDH", 1);
            // nQDH counts the QDH lines; q has the same length.
            nQDH = dH.Length;
        }
    }
}
