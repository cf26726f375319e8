/*
 * Lists settable unit converters, one per physical quantity. Geometry and x-axis values both use
 * length converters, and the section modulus uses the Volume quantity.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public interface IUnitService
    {
        IUnitConverter<Area> AreaConverter { get; set; }
        IUnitConverter<Density> DensityConverter { get; set; }
        IUnitConverter<Lenght> GeometryConverter { get; set; }
        IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; set; }
        IUnitConverter<Volume> SectionModulusConverter { get; set; }
        IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; set; }
        IUnitConverter<Number> SlopeConverter { get; set; }
        IUnitConverter<Lenght> XAxesConverter { get; set; }
    }
}
