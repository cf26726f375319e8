/*
 * Holds one process-wide set of unit converters that set the display unit and number formatting
 * for each physical quantity in the generated documentation. The single instance is created
 * eagerly and reached through GetInstance, because the constructor is private. Every converter
 * property has a public setter, so replacing one on the instance changes the output of every later
 * caller that reads it, such as the section table code.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Documentation.Library.Services;

public class UnitService
{
    /// <summary>
    /// Created during type initialization, so GetInstance hands the same object to every caller
    /// without locking.
    /// </summary>
    private static readonly UnitService _instance = new();
    
    private UnitService(){}

    public static UnitService GetInstance() => _instance;


    /// <summary>
    /// The two length converters share a type but differ in unit: this one uses cm, and
    /// GeometryConverter uses mm.
    /// </summary>
    public IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Lenght.cm, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
    public IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Lenght.mm, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
    public IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Force.kN, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
    public IUnitConverter<BendingMoment> BendingMomentConverter { get; set; } = new UnitConverter<BendingMoment>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = BendingMoment.kNm, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
    public IUnitConverter<Frequency> FrequencyConverter { get; set; } = new UnitConverter<Frequency>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Frequency.Hz, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
    /// <summary>
    /// The utilization, relative deflection and time converters set both the decimal limit and the
    /// significant-figure minimum to zero, unlike most others, which allow 2 decimals and 3
    /// significant figures.
    /// </summary>
    public IUnitConverter<Number> UtilizationConverter { get; set; } = new UnitConverter<Number>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Number.Percentage, MaximumNumbersOfDecimals = 0, MinimumSignificantFigures = 0
        }
    };
    public IUnitConverter<Number> RelativeDeflectionConverter { get; set; } = new UnitConverter<Number>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Number.Decimals, MaximumNumbersOfDecimals = 0, MinimumSignificantFigures = 0
        }
    };
    public IUnitConverter<Time> TimeConverter { get; set; } = new UnitConverter<Time>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Time.Hour, MaximumNumbersOfDecimals = 0, MinimumSignificantFigures = 0
        }
    };
    /// <summary>
    /// Also used for the E and G moduli in the section table, so those display in MPa like the
    /// strengths.
    /// </summary>
    public IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Stress.MPa, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
    public IUnitConverter<Area> AreaConverter { get; set; } = new UnitConverter<Area>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Area.mm2, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
    /// <summary>
    /// Second moment of area and section modulus allow no decimals but keep a minimum of three
    /// significant figures.
    /// </summary>
    public IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; set; } = new UnitConverter<SecondMomentOfArea>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = SecondMomentOfArea.mm4, MaximumNumbersOfDecimals = 0, MinimumSignificantFigures = 3
        }
    };
    public IUnitConverter<Volume> SectionModulusConverter { get; set; } = new UnitConverter<Volume>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Volume.mm3, MaximumNumbersOfDecimals = 0, MinimumSignificantFigures = 3
        }
    };
    public IUnitConverter<Density> DensityConverter { get; set; } = new UnitConverter<Density>()
    {
        SelectedUnit = new()
        {
            DefaultUnit = Density.kg_m3, MaximumNumbersOfDecimals = 2, MinimumSignificantFigures = 3
        }
    };
}
