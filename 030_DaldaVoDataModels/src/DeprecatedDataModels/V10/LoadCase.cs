/*
 * Describes one named load case: an optional load group given as a string, optional lists of
 * point, distributed and axial point loads, and a self-weight flag.
 */
using System.Collections.Generic;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Loads;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10
{
    internal class LoadCase
    {
        public string Name { get; set; }

        public string? LoadGroup { get; set; }

        public List<PointLoad>? PointLoads { get; set; }

        public List<DistributedLoad>? DistributedLoads { get; set; }

        public List<AxialPointLoad>? AxialPointLoads { get; set; }

        public bool? IncludeSelfWeight { get; set; }
    }
}
