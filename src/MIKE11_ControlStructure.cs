/*
 * Builds one control structure from a [control_str_data] section. Location and reservoir come from
 * the shared readers of MIKE11_NWK_file, and the gate parameters come from two Fill passes. Each
 * [LogicalStatement] subsection becomes one index s across many parallel jagged arrays. Operand
 * data adds a second index for each [LogicalOperand] of that statement, and rows of multi-line
 * keywords add one more.
 */
using System.Collections.Generic;
using System.Linq;
using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>
    /// A [control_str_data] of [STRUCTURE_MODULE] &gt; [CONTROL_STR]: the gate, its reservoir and
    /// its logical statements. Arrays indexed [s] hold statement s, [s][o] its operand o.
    /// </summary>
    internal class MIKE11_ControlStructure
    {
        public string branchName, label, topoId;
        public double chainage;
        public double horizOffset, gateHeight;
        public int Param_GateType, Param_NoGates;
        public double Param_UnderflowCC, Param_GateWidth, Param_SillLevel;
        public double Param_MaxSpeed, Param_InitialValue, Param_MaxValue;
        public bool Param_OkInitialValue, Param_OkMaxValue;
        public double[] radialGateParam;
        public double Param_GateHeight;
        public double[] kissimeeGateParam;
        public double[] headLossFactors;
        public int structureType;
        public byte storageType;
        public double applyXY, initArea;
        public double[] coordXY;
        public double[][] elevationData;

        public List<double[]> LS_param;
        public double[][][] LOD;
        public string[][][] LOS;
        public double[][][] LOSumm;
        public double[][][][] LOSummD;
        public string[][][][] LOSummS;
        public double[][] controlPTD;
        public string[][] controlPTS;
        public double[][] ctrSUM, tarSUM;
        public double[][][] ctrSUMD, tarSUMD, sclSUMD;
        public string[][][] ctrSUMS, tarSUMS, sclSUMS;
        public double[][] ctrTSD;
        public string[][] ctrTSS;
        public double[][] targetPTD;
        public string[][] targetPTS;
        public double[][] pidVar, iter;
        public double[][][] contStratTable;
        public double[][] scaleD;
        public string[][] scaleS;

        public MIKE11_ControlStructure(PFSSection s)
        {
            MIKE11_NWK_file.ReadLocation(s, out branchName, out chainage, out label, out topoId);
            // ReadReservoir returns StructureType as an int and sets the reservoir fields through
            // its out parameters.
            structureType = MIKE11_NWK_file.ReadReservoir(s, out storageType, out applyXY, out coordXY, out initArea, out elevationData);
            s.Fill(this, "");
            // This pass maps a GateType keyword to Param_GateType and also writes GateHeight into
            // Param_GateHeight. The ParamGateHeight read must therefore come after it to win, and
            // without a ParamGateHeight keyword that read leaves 0.
            s.Fill(this, "Param_");
            // GateHeight is the gate's opening; the sluice gate's own height is ParamGateHeight.
            Param_GateHeight = s.Get<double>("ParamGateHeight");

            PFSSection[] ls = s.All("LogicalStatement");
            // Without statements every statement array, LS_param included, stays null.
            if (ls.Length == 0)
                return;
            // An element is null for a statement without that keyword, so indices still follow
            // statement order.
            LS_param = ls.Select(st => st.D("LSParam")).ToList();
            PFSSection[][] operands = ls.Select(st => st.All("LogicalOperand")).ToArray();
            // LOD and LOS go through OneIfEmpty, so a statement without operands holds one null
            // entry; LOSumm and the LOSummData rows do not, and give an empty array there.
            LOD = operands.Select(o => OneIfEmpty(o.Select(op => op.D("LO")).ToArray())).ToArray();
            LOS = operands.Select(o => OneIfEmpty(o.Select(op => op.S("LO")).ToArray())).ToArray();
            LOSumm = operands.Select(o => o.Select(op => op.D("LOSumm")).ToArray()).ToArray();
            LOSummD = operands.Select(o => o.Select(op => op.DRows("LOSummData")).ToArray()).ToArray();
            LOSummS = operands.Select(o => o.Select(op => op.SRows("LOSummData")).ToArray()).ToArray();

            controlPTD = ls.Select(st => st.D("ControlPoint")).ToArray();
            controlPTS = ls.Select(st => st.S("ControlPoint")).ToArray();
            ctrSUM = ls.Select(st => st.D("CtrSum")).ToArray();
            // Example: a statement with two CtrSumData lines gets two rows in ctrSUMD[s], while
            // one with none gets a single null row.
            ctrSUMD = ls.Select(st => OneIfEmpty(st.DRows("CtrSumData"))).ToArray();
            ctrSUMS = ls.Select(st => OneIfEmpty(st.SRows("CtrSumData"))).ToArray();
            ctrTSD = ls.Select(st => st.D("CtrTS")).ToArray();
            ctrTSS = ls.Select(st => st.S("CtrTS")).ToArray();
            targetPTD = ls.Select(st => st.D("TargetPoint")).ToArray();
            targetPTS = ls.Select(st => st.S("TargetPoint")).ToArray();
            tarSUM = ls.Select(st => st.D("TarSum")).ToArray();
            tarSUMD = ls.Select(st => OneIfEmpty(st.DRows("TarSumData"))).ToArray();
            tarSUMS = ls.Select(st => OneIfEmpty(st.SRows("TarSumData"))).ToArray();
            pidVar = ls.Select(st => st.D("PidVar")).ToArray();
            iter = ls.Select(st => st.D("Iter")).ToArray();
            contStratTable = ls.Select(st => OneIfEmpty(st.DRows("ContStratTable"))).ToArray();
            scaleD = ls.Select(st => st.D("Scale")).ToArray();
            scaleS = ls.Select(st => st.S("Scale")).ToArray();
            sclSUMD = ls.Select(st => OneIfEmpty(st.DRows("SclSumData"))).ToArray();
            sclSUMS = ls.Select(st => OneIfEmpty(st.SRows("SclSumData"))).ToArray();
        }

        // The tree checks only element [0] of these lists for null, so no rows is one null slot.
        private static T[] OneIfEmpty<T>(T[] rows)
        {
            return rows.Length == 0 ? new T[1] : rows;
        }
    }
}
