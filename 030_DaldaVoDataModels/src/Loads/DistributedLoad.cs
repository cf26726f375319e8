/*
 * Describes a load spread between a start location and an end location. It has an axial load with
 * its two eccentricities, plus transverse loads in Y and Z that are given at both ends. All
 * numeric fields are nullable.
 */
namespace DaldaVo.DataModels.Loads
{
    public class DistributedLoad
    {
        public double? StartLocation { get; set; }

        public double? EndLocation { get; set; }

        public double? AxialLoad { get; set; }

        public double? AxialLoadStrongAxisEccentricity { get; set; }

        public double? AxialLoadWeakAxisEccentricity { get; set; }

        /// <summary>
        /// The start and end values are stored separately, so they can differ at the two ends.
        /// </summary>
        public double? StartLoadY { get; set; }
        
        public double? EndLoadY { get; set; }

        public double? StartLoadZ { get; set; }

        public double? EndLoadZ { get; set; }

        public string Comment { get; set; }
    }
}
