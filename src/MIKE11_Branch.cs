/*
 * Builds one river branch from a [branch] section. Its definitions and connections lines fill the
 * scalar fields by position. Its points line lists point ids, each looked up in the point table
 * passed in, which gives every listed point its x, y, chainage and user-defined flag in the order
 * of the ids.
 */
using System;
using System.Collections.Generic;
using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>A [branch] of [BRANCHES] with the points it lists from [POINTS].</summary>
    internal class MIKE11_Branch
    {
        public string Name, TopoId;
        public double ChainUp, ChainDn, MaxDx;
        public int FlowDir, Type;
        public bool OkConnUp, OkConnDn;
        public string BranchNameConnUp, BranchNameConnDn;
        public double BranchChainConnUp, BranchChainConnDn;
        public int nP;
        public int[] PI;
        public double[] Px, Py, PChainage;
        public bool[] PokUserDefined;

        public MIKE11_Branch(PFSSection s, Dictionary<int, PFSKeyword> points)
        {
            Name = s.Get<string>("definitions", 0);
            TopoId = s.Get<string>("definitions", 1);
            ChainUp = s.Get<double>("definitions", 2);
            ChainDn = s.Get<double>("definitions", 3);
            FlowDir = s.Get<int>("definitions", 4);
            MaxDx = s.Get<double>("definitions", 5);
            Type = s.Get<int>("definitions", 6);

            BranchNameConnUp = s.Get<string>("connections", 0);
            BranchChainConnUp = s.Get<double>("connections", 1);
            BranchNameConnDn = s.Get<string>("connections", 2);
            BranchChainConnDn = s.Get<double>("connections", 3);
            // A connection counts only when its branch name is non-empty, so an absent connections
            // line leaves both flags false.
            OkConnUp = !string.IsNullOrEmpty(BranchNameConnUp);
            OkConnDn = !string.IsNullOrEmpty(BranchNameConnDn);

            // point = id, x, y, defined, chainage, 0
            PI = Array.ConvertAll(s.D("points") ?? new double[0], Convert.ToInt32);
            nP = PI.Length;
            // Each id must be a key of points, or the indexer throws KeyNotFoundException; a
            // branch without a points line gets empty arrays and nP = 0.
            Px = Array.ConvertAll(PI, id => points[id].Get<double>(1));
            Py = Array.ConvertAll(PI, id => points[id].Get<double>(2));
            PokUserDefined = Array.ConvertAll(PI, id => points[id].Get<int>(3) == 1);
            PChainage = Array.ConvertAll(PI, id => points[id].Get<double>(4));
        }
    }
}
