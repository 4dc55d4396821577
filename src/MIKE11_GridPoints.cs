using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>A [GridPoints] of [COMPUTATIONAL_SETUP]: one branch's computational points.</summary>
    internal class MIKE11_GridPoints
    {
        public string branchName;
        public double[] PChainage;
        public bool[] Pchecked;
        // true for a Q point, false for an h point
        public bool[] type;
        // 0 "-", 1 X-sec, 2 Structure
        public byte[] data;

        public MIKE11_GridPoints(PFSSection s)
        {
            branchName = s.Get<string>("BranchName");
            // Point = chainage, checked, isQ, data
            PChainage = s.Column<double>("Point", 0);
            Pchecked = s.Column<bool>("Point", 1);
            type = s.Column<bool>("Point", 2);
            data = s.Column<byte>("Point", 3);
        }
    }
}
