using System.Globalization;
using System.Windows.Data;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.Services;

/// <summary>
/// The program's shared converters, which set the display unit and rounding for each kind of
/// value. Every view reads them here, so a unit change reaches all of them.
/// </summary>
internal static class UnitService
{
    internal static IUnitConverter<Lenght> XAxesConverter { get; } = Create("X-axes", Lenght.mm, Lenght.inch, 2, 3, [Lenght.m, Lenght.cm, Lenght.mm, Lenght.feet, Lenght.inch]);

    internal static IUnitConverter<Lenght> GeometryConverter { get; } = Create("Geometry", Lenght.mm, Lenght.inch, 2, 3, [Lenght.m, Lenght.cm, Lenght.mm, Lenght.feet, Lenght.inch]);

    internal static IUnitConverter<Force> ForceConverter { get; } = Create("Force", Force.kN, Force.kip, 2, 3, [Force.N, Force.kN, Force.MN, Force.kip]);

    internal static IUnitConverter<ForcePerUnitLength> DistributedForceConverter { get; } = Create("Distributed force", ForcePerUnitLength.kN_m, ForcePerUnitLength.kip_ft, 2, 3, [ForcePerUnitLength.kN_m, ForcePerUnitLength.N_m, ForcePerUnitLength.kip_ft]);

    internal static IUnitConverter<BendingMoment> BendingMomentConverter { get; } = Create("Bending moment", BendingMoment.kNm, BendingMoment.kipft, 2, 3, [BendingMoment.kNm, BendingMoment.MNm, BendingMoment.kipft, BendingMoment.kipin]);

    internal static IUnitConverter<Number> UtilizationConverter { get; } = Create("Utilization", Number.Percentage, Number.Percentage, 0, 0, [Number.Percentage, Number.Decimals]);

    internal static IUnitConverter<Number> RelativeDeflectionConverter { get; } = Create("Relative deflection", Number.Decimals, Number.Decimals, 0, 0, [Number.Decimals]);

    internal static IUnitConverter<Number> RelativeStressConverter { get; } = Create("Relative stress", Number.Decimals, Number.Decimals, 2, 2, [Number.Decimals]);

    internal static IUnitConverter<Number> SlopeConverter { get; } = Create("Slope", Number.Decimals, Number.Decimals, 2, 3, [Number.Decimals, Number.Percentage]);

    /// <summary>
    /// The steel section controls take a unit service of their own; it gets a new one each time.
    /// </summary>
    internal static MiviZo.Steel.DesktopUI.Library.Services.UnitService GetUnitServiceForSection() => new();

    private static UnitConverter<T> Create<T>(string name, T metric, T imperial, int decimals, int significantFigures, List<T> recommended) where T : Enum
    {
        return new UnitConverter<T>()
        {
            Name = name,
            SelectedUnit = new UnitSettings<T>() { DefaultUnit = metric, MaximumNumbersOfDecimals = decimals, MinimumSignificantFigures = significantFigures },
            DefaultUnit = new UnitSettings<T>() { DefaultUnit = metric, MaximumNumbersOfDecimals = decimals, MinimumSignificantFigures = significantFigures },
            DefaultMetricUnit = new UnitSettings<T>() { DefaultUnit = metric, MaximumNumbersOfDecimals = decimals, MinimumSignificantFigures = significantFigures },
            DefaultImperialUnit = new UnitSettings<T>() { DefaultUnit = imperial, MaximumNumbersOfDecimals = decimals, MinimumSignificantFigures = significantFigures },
            RecomendedUnits = recommended,
        };
    }
}

/// <summary>
/// Shows a length in the geometry unit: an SI value becomes its display text, and text, such as
/// a list of display values, is shown and taken back as it is.
/// </summary>
public class GeometryConverterForXaml : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is double siValue ? UnitService.GeometryConverter.GetDisplayString(siValue, false) : value;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value;
    }
}
