using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.Loads;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// One distributed load as a table row; a change to an eccentricity is written straight into
    /// the load.
    /// </summary>
    public class DistributedLoadRowViewModel
    {
        public DistributedLoadRowViewModel(DistributedLoad distributedLoad, string loadCaseName)
        {
            Base = distributedLoad;
            LoadCaseName = loadCaseName;
            NormalloadStrongAxisEccentricity = UnitService.GeometryConverter.CreateValueWithUnit(distributedLoad.NormalloadStrongAxisEccentricity);
            NormalloadWeakAxisEccentricity = UnitService.GeometryConverter.CreateValueWithUnit(distributedLoad.NormalloadWeakAxisEccentricity);
            NormalloadStrongAxisEccentricity.PropertiesChangedEvent += (s, e) => Base.NormalloadStrongAxisEccentricity = NormalloadStrongAxisEccentricity.GetSIValue();
            NormalloadWeakAxisEccentricity.PropertiesChangedEvent += (s, e) => Base.NormalloadWeakAxisEccentricity = NormalloadWeakAxisEccentricity.GetSIValue();
        }

        public DistributedLoad Base { get; }

        public string LoadCaseName { get; }

        public string NormalLoadText => UnitService.DistributedForceConverter.GetDisplayString(Base.DistributedNormalLoad);

        public ValueWithUnit<Lenght> NormalloadStrongAxisEccentricity { get; }

        public ValueWithUnit<Lenght> NormalloadWeakAxisEccentricity { get; }
    }
}
