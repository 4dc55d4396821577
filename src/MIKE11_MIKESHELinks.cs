using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>A [MIKESHELink] of [MIKESHECOUPLING]: one keyword a field, named after it.</summary>
    internal class MIKE11_MIKESHELinks
    {
        public string branchName;
        public double chainUp, chainDn;
        public int Conductance;
        public double leakageCoef;
        // -99999 marks a flood code that was never filled.
        public int floodCode = -99999;
        public bool bedTopo, bedLeak;
        public double weirCoef, headExpo, minUpstreamHeight;
        public bool okoverbankSpillage;
        public double minflowArea;
        public bool linResvExch;

        public MIKE11_MIKESHELinks(PFSSection s)
        {
            s.Fill(this, "");
        }
    }
}
