/*
 * A read-only row describing one distributed load of a load case between a start and an end
 * location. It holds a single distributed normal load with its strong- and weak-axis
 * eccentricities, plus strong- and weak-axis loads that are each given by a start value and an end
 * value.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels
{
    public class DistributedLoadTableRowModel
    {
        public DistributedLoadTableRowModel(
            double startLocation,
            double endLocation,
            double distributedNormalLoad,
            double strongAxisNormalLoadEccentricity,
            double weakAxisNormalLoadEccentricity,
            double distributedStrongAxisLoadStart,
            double distributedStrongAxisLoadEnd,
            double distributedWeakAxisLoadStart,
            double distributedWeakAxisLoadEnd,
            string loadCase)
        {
            StartLocation = startLocation;
            EndLocation = endLocation;
            // The normal load has one value for the whole length, with no start/end pair.
            DistributedNormalLoad = distributedNormalLoad;
            StrongAxisNormalLoadEccentricity = strongAxisNormalLoadEccentricity;
            WeakAxisNormalLoadEccentricity = weakAxisNormalLoadEccentricity;
            // Separate start and end values let the transverse loads differ at each end, e.g. a
            // start of 2 and an end of 6. No ordering between StartLocation and EndLocation is
            // enforced here.
            DistributedStrongAxisLoadStart = distributedStrongAxisLoadStart;
            DistributedStrongAxisLoadEnd = distributedStrongAxisLoadEnd;
            DistributedWeakAxisLoadStart = distributedWeakAxisLoadStart;
            DistributedWeakAxisLoadEnd = distributedWeakAxisLoadEnd;
            LoadCase = loadCase;
        }

        internal double StartLocation { get; }
        internal double EndLocation { get; }
        internal double DistributedNormalLoad { get; }
        internal double StrongAxisNormalLoadEccentricity { get; }
        internal double WeakAxisNormalLoadEccentricity { get; }
        internal double DistributedStrongAxisLoadStart { get; }
        internal double DistributedStrongAxisLoadEnd { get; }
        internal double DistributedWeakAxisLoadStart { get; }
        internal double DistributedWeakAxisLoadEnd { get; }
        internal string LoadCase { get; }
    }
}
