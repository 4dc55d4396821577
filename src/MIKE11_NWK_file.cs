/*
 * Opens a .nwk11 file through PFSSection.Read, checks for [MIKE_11_Network_editor], and builds one
 * object array per kind of item from the named subsections. The point table is built first,
 * because each branch looks up its points in it. The structure classes call back into ReadLocation
 * and ReadReservoir, which read the Location line and the [ReservoirData] subsection the same way
 * for each of them.
 */
using System;
using System.IO;
using System.Linq;
using EvnoMex.DataStruct;

namespace EvnoMex
{
    /// <summary>
    /// A MIKE 11 network file (.nwk11): the branches, structures, MIKE SHE links and grid points of
    /// its [MIKE_11_Network_editor] section. A list that the file lacks is an empty array.
    /// </summary>
    internal class MIKE11_NWK_file
    {
        public MIKE11_Branch[] brA;
        public MIKE11_Weir[] wA;
        public MIKE11_Culvert[] cA;
        public MIKE11_Bridge[] bA;
        public MIKE11_ControlStructure[] csA;
        public MIKE11_Pump[] pA;
        public MIKE11_MIKESHELinks[] mslA;
        public MIKE11_GridPoints[] gpA;

        public MIKE11_NWK_file(string path)
        {
            PFSSection nwk = PFSSection.Read(path).Section("MIKE_11_Network_editor");
            // Section returns an unnamed empty section when none matches, so an empty name means
            // the file lacks this one.
            if (nwk.Name == "")
                throw new InvalidDataException(Path.GetFileName(path) + " is not a MIKE 11 network file: it has no [MIKE_11_Network_editor] section.");

            // point = id, x, y, defined, chainage, 0
            var points = nwk.Section("POINTS").Lines("point").ToDictionary(p => p.Get<int>(0));
            // The point table is keyed by each point line's first value as an int, and
            // ToDictionary throws ArgumentException on a duplicate id.
            brA = Items(nwk.Section("BRANCHES"), "branch", s => new MIKE11_Branch(s, points));
            PFSSection structures = nwk.Section("STRUCTURE_MODULE");
            wA = Items(structures.Section("WEIR"), "weir_data", s => new MIKE11_Weir(s));
            cA = Items(structures.Section("CULVERTS"), "culvert_data", s => new MIKE11_Culvert(s));
            bA = Items(structures.Section("BRIDGE"), "bridge_data", s => new MIKE11_Bridge(s));
            csA = Items(structures.Section("CONTROL_STR"), "control_str_data", s => new MIKE11_ControlStructure(s));
            pA = Items(structures.Section("PUMPS"), "pump_data", s => new MIKE11_Pump(s));
            mslA = Items(nwk.Section("MIKESHECOUPLING"), "MIKESHELink", s => new MIKE11_MIKESHELinks(s));
            gpA = Items(nwk.Section("COMPUTATIONAL_SETUP"), "GridPoints", s => new MIKE11_GridPoints(s));
        }

        private static T[] Items<T>(PFSSection container, string item, Func<PFSSection, T> read)
        {
            // All lists every subsection of that name in file order; a missing container gives an
            // empty array.
            return container.All(item).Select(read).ToArray();
        }

        /// <summary>Location = 'branch', chainage, 'ID', 'topoID'</summary>
        internal static void ReadLocation(PFSSection s, out string branchName, out double chainage, out string label, out string topoId)
        {
            // A missing Location line leaves the strings null and chainage 0.
            branchName = s.Get<string>("Location", 0);
            chainage = s.Get<double>("Location", 1);
            label = s.Get<string>("Location", 2);
            topoId = s.Get<string>("Location", 3);
        }

        /// <summary>
        /// Reads the item's [ReservoirData] and returns its StructureType (0 regular, 1 side
        /// structure, 2 side structure + reservoir); no [Elevation] rows give null.
        /// </summary>
        internal static int ReadReservoir(PFSSection s, out byte storageType, out double applyXY, out double[] coordXY, out double initArea, out double[][] elevationData)
        {
            PFSSection r = s.Section("ReservoirData");
            storageType = r.Get<byte>("StorageType");
            applyXY = r.Get<double>("ApplyXY");
            coordXY = r.D("CoordXY");
            initArea = r.Get<double>("InitialArea");
            elevationData = r.Section("Elevation").DRows("Data");
            if (elevationData.Length == 0)
                elevationData = null;
            // StructureType reads 0 when the keyword or the whole [ReservoirData] subsection is
            // absent.
            return r.Get<int>("StructureType");
        }
    }
}
