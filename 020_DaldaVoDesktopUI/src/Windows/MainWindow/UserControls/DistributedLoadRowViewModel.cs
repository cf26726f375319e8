/*
 * Presents one distributed load as a grid row of values that carry a display unit: start and end,
 * the normal load with its two eccentricities, and the start and end values of the strong and weak
 * axis loads. Each value is built by ModelRowValue.Create with its converter and a setter. An edit
 * in the grid therefore becomes an SI value written into the same DistributedLoad held in Base.
 */
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.Loads;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// One distributed load as a table row; a change to a value, the eccentricities of the normal
    /// load included, is written straight into the load.
    /// </summary>
    public class DistributedLoadRowViewModel : IModelRow<DistributedLoad>
    {
        /// <summary>
        /// A row the user adds to the grid gets a new load.
        /// </summary>
        public DistributedLoadRowViewModel() : this(new DistributedLoad()) { }

        /// <summary>
        /// ModelRows calls this for each existing load; the parameterless constructor above serves
        /// rows the grid adds.
        /// </summary>
        public DistributedLoadRowViewModel(DistributedLoad distributedLoad)
        {
            Base = distributedLoad;
            // Each setter writes through Base, which is the same object as distributedLoad. The
            // values are read from the load only here, so nothing in the row picks up later
            // changes made to the load elsewhere.
            Start = ModelRowValue.Create(UnitService.XAxesConverter, distributedLoad.Location.Start, value => Base.Location.Start = value);
            End = ModelRowValue.Create(UnitService.XAxesConverter, distributedLoad.Location.End, value => Base.Location.End = value);
            DistributedNormalLoad = ModelRowValue.Create(UnitService.DistributedForceConverter, distributedLoad.DistributedNormalLoad, value => Base.DistributedNormalLoad = value);
            // Eccentricities use the geometry converter, not the x-axis converter of Start and
            // End, so they can be shown in a different unit.
            NormalloadStrongAxisEccentricity = ModelRowValue.Create(UnitService.GeometryConverter, distributedLoad.NormalloadStrongAxisEccentricity, value => Base.NormalloadStrongAxisEccentricity = value);
            NormalloadWeakAxisEccentricity = ModelRowValue.Create(UnitService.GeometryConverter, distributedLoad.NormalloadWeakAxisEccentricity, value => Base.NormalloadWeakAxisEccentricity = value);
            StrongAxisLoadStart = ModelRowValue.Create(UnitService.DistributedForceConverter, distributedLoad.DistributedStrongAxisLoad.Start, value => Base.DistributedStrongAxisLoad.Start = value);
            StrongAxisLoadEnd = ModelRowValue.Create(UnitService.DistributedForceConverter, distributedLoad.DistributedStrongAxisLoad.End, value => Base.DistributedStrongAxisLoad.End = value);
            WeakAxisLoadStart = ModelRowValue.Create(UnitService.DistributedForceConverter, distributedLoad.DistributedWeakAxisLoad.Start, value => Base.DistributedWeakAxisLoad.Start = value);
            WeakAxisLoadEnd = ModelRowValue.Create(UnitService.DistributedForceConverter, distributedLoad.DistributedWeakAxisLoad.End, value => Base.DistributedWeakAxisLoad.End = value);
        }

        /// <summary>
        /// The object ModelRows adds to, or removes from, the load case's collection when the grid
        /// adds or deletes this row.
        /// </summary>
        public DistributedLoad Base { get; }

        public ValueWithUnit<Lenght> Start { get; }

        public ValueWithUnit<Lenght> End { get; }

        public ValueWithUnit<ForcePerUnitLength> DistributedNormalLoad { get; }

        public ValueWithUnit<Lenght> NormalloadStrongAxisEccentricity { get; }

        public ValueWithUnit<Lenght> NormalloadWeakAxisEccentricity { get; }

        public ValueWithUnit<ForcePerUnitLength> StrongAxisLoadStart { get; }

        public ValueWithUnit<ForcePerUnitLength> StrongAxisLoadEnd { get; }

        public ValueWithUnit<ForcePerUnitLength> WeakAxisLoadStart { get; }

        public ValueWithUnit<ForcePerUnitLength> WeakAxisLoadEnd { get; }
    }
}
