/*
 * Holds a single process-wide set of unit converters, one for each physical quantity that reports
 * format. Each converter comes preset with a default unit, a maximum number of decimals and a
 * minimum number of significant figures. The properties are settable, so replacing a converter on
 * the shared instance changes the formatting for every later caller; for example, the fire heading
 * in ConcreteEquations reads TimeConverter. The private constructor and the static readonly field
 * ensure that GetInstance is the only way to reach the instance.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Documentation.Library.Services;

public class UnitService
{
    /// <summary>
    /// Created once by the type initializer the first time UnitService is used.
    /// </summary>
    private static readonly UnitService _instance = new();
    private UnitService() { }

    /// <summary>
    /// Returns the same instance on every call, so changes made to its converters are visible
    /// everywhere.
    /// </summary>
    public static UnitService GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Converter For X axes values
    /// </summary>
    public IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Lenght.m,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };

    /// <summary>
    /// Section geometry defaults to millimetres, while the axis converter above uses metres.
    /// </summary>
    public IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Lenght.mm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };

    public IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Force.kN,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };

    public IUnitConverter<BendingMoment> BendingMomentConverter { get; set; } = new UnitConverter<BendingMoment>
    {
        SelectedUnit = new()
        {
            DefaultUnit = BendingMoment.kNm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };

    public IUnitConverter<Frequency> FrequencyConverter { get; set; } = new UnitConverter<Frequency>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Frequency.Hz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };

    /// <summary>
    /// Percentages are shown with no decimals and no significant-figure minimum.
    /// </summary>
    public IUnitConverter<Number> UtilizationConverter { get; set; } = new UnitConverter<Number>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Number.Percentage,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        }
    };

    public IUnitConverter<Number> RelativeDeflectionConverter { get; set; } = new UnitConverter<Number>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Number.Decimals,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        }
    };
    /// <summary>
    /// Fire resistance times pass through this converter; the input value is taken in its default
    /// unit of seconds.
    /// </summary>
    public IUnitConverter<Time> TimeConverter { get; set; } = new UnitConverter<Time>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Time.Second,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        }
    };

    public IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Stress.MPa,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };

    public IUnitConverter<Area> AreaConverter { get; set; } = new UnitConverter<Area>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Area.cm2,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };

    /// <summary>
    /// No decimals, but at least three significant figures are kept, so large cm4 values still show
    /// three meaningful digits.
    /// </summary>
    public IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; set; } = new UnitConverter<SecondMomentOfArea>
    {
        SelectedUnit = new()
        {
            DefaultUnit = SecondMomentOfArea.cm4,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        }
    };

    public IUnitConverter<Volume> SectionModulusConverter { get; set; } = new UnitConverter<Volume>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Volume.cm3,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        }
    };


    /// <summary>
    /// Density defaults to kilograms per cubic metre, with at most two decimals.
    /// </summary>
    public IUnitConverter<Density> DensityConverter { get; set; } = new UnitConverter<Density>
    {
        SelectedUnit = new()
        {
            DefaultUnit = Density.kg_m3,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        }
    };
}
