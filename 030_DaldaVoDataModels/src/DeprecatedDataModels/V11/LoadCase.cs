/*
 * Describes one named load case. LoadGroup names its group as a string, and point, distributed and
 * axial point loads sit in separate nullable lists, any of which stays null when absent.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V11.Loads;
using System.Collections.Generic;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11
{
    internal class LoadCase
    {
        public string Name { get; set; }
        public string LoadGroup { get; set; }
        public List<PointLoad>? PointLoads { get; set; }
        public List<DistributedLoad>? DistributedLoads { get; set; }
        public List<AxialPointLoad>? AxialPointLoads { get; set; }
        public bool? IncludeSelfWeight { get; set; }
    }
}
