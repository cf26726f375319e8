/*
 * Presents point loads and normal point loads as grid rows, each value in its converter's display
 * unit. Each constructor wraps the load's fields with ModelRowValue.Create, so an edit is
 * converted to SI and written into the load held in Base. ModelRows keeps that load in the load
 * case's collection.
 */
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.Loads;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// One point load (transverse loads and moments) as a table row; a change is written straight
    /// into the load.
    /// </summary>
    public class PointLoadRowViewModel : IModelRow<PointLoad>
    {
        /// <summary>
        /// The grid's new-row path: the fresh PointLoad becomes Base, and ModelRows adds it to the
        /// load case when the grid adds the row.
        /// </summary>
        public PointLoadRowViewModel() : this(new PointLoad()) { }

        public PointLoadRowViewModel(PointLoad pointLoad)
        {
            Base = pointLoad;
            // Location uses the x-axis converter and the moments use the bending-moment converter.
            // Each setter writes into Base, the same object as pointLoad.
            Location = ModelRowValue.Create(UnitService.XAxesConverter, pointLoad.Location, value => Base.Location = value);
            StrongAxisLoad = ModelRowValue.Create(UnitService.ForceConverter, pointLoad.StrongAxisLoad, value => Base.StrongAxisLoad = value);
            WeakAxisLoad = ModelRowValue.Create(UnitService.ForceConverter, pointLoad.WeakAxisLoad, value => Base.WeakAxisLoad = value);
            StrongAxisMoment = ModelRowValue.Create(UnitService.BendingMomentConverter, pointLoad.StrongAxisMoment, value => Base.StrongAxisMoment = value);
            WeakAxisMoment = ModelRowValue.Create(UnitService.BendingMomentConverter, pointLoad.WeakAxisMoment, value => Base.WeakAxisMoment = value);
        }

        public PointLoad Base { get; }

        public ValueWithUnit<Lenght> Location { get; }

        public ValueWithUnit<Force> StrongAxisLoad { get; }

        public ValueWithUnit<Force> WeakAxisLoad { get; }

        public ValueWithUnit<BendingMoment> StrongAxisMoment { get; }

        public ValueWithUnit<BendingMoment> WeakAxisMoment { get; }
    }

    /// <summary>
    /// One normal point load (axial load with its eccentricities) as a table row; a change is
    /// written straight into the load.
    /// </summary>
    public class NormalPointLoadRowViewModel : IModelRow<NormalPointLoad>
    {
        /// <summary>
        /// The same new-row path as the point load row, here with a new NormalPointLoad.
        /// </summary>
        public NormalPointLoadRowViewModel() : this(new NormalPointLoad()) { }

        public NormalPointLoadRowViewModel(NormalPointLoad normalPointLoad)
        {
            Base = normalPointLoad;
            Location = ModelRowValue.Create(UnitService.XAxesConverter, normalPointLoad.Location, value => Base.Location = value);
            NormalLoad = ModelRowValue.Create(UnitService.ForceConverter, normalPointLoad.NormalLoad, value => Base.NormalLoad = value);
            // Eccentricities are geometry values, so their unit can differ from that of Location,
            // which uses the x-axis converter.
            StrongAxisEccentricity = ModelRowValue.Create(UnitService.GeometryConverter, normalPointLoad.StrongAxisEccentricity, value => Base.StrongAxisEccentricity = value);
            WeakAxisEccentricity = ModelRowValue.Create(UnitService.GeometryConverter, normalPointLoad.WeakAxisEccentricity, value => Base.WeakAxisEccentricity = value);
        }

        public NormalPointLoad Base { get; }

        public ValueWithUnit<Lenght> Location { get; }

        public ValueWithUnit<Force> NormalLoad { get; }

        public ValueWithUnit<Lenght> StrongAxisEccentricity { get; }

        public ValueWithUnit<Lenght> WeakAxisEccentricity { get; }
    }
}
