/*
 * Keeps a single shared set of unit converters, one each for x-axis length, geometry length,
 * force, bending moment, frequency, utilization, relative deflection, time and stress, each with
 * its own name, default unit and decimal and significant-figure settings. Callers reach the set
 * only through GetInstance, and every converter property has a public setter, so replacing or
 * editing a converter changes it for every caller holding the instance. Most converters allow at
 * most 2 decimals with at least 3 significant figures, while utilization, relative deflection and
 * time set both limits to 0.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Documentation.Library.Services;

/// <summary>
/// Manages the relevant unit-parameters used when generating the PDF output document
/// </summary>
public class UnitService
{
    /// <summary>
    /// Gets the unit-handling instance
    /// </summary>
    /// <returns></returns>
    public static UnitService GetInstance()
    {
        // Every call returns the same object, so a converter swapped through one caller is the one
        // every later caller sees, with no reset back to the defaults below.
        return _instance;
    }
    /// <summary>
    /// Being private, the constructor stops outside code from making a second set of converters, so
    /// GetInstance is the only way to reach one.
    /// </summary>
    private UnitService()
    {
        
    }

    /// <summary>
    /// The runtime fills this static field once, before the type is first used, which also runs the
    /// property initializers below. Readonly fixes only the reference; the converters it holds can
    /// still be replaced through their setters.
    /// </summary>
    private static readonly UnitService _instance = new();

    /// <summary>
    /// X-axes / length units
    /// </summary>
    public IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>()
    {
        Name = "X-axes",
        SelectedUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.m,
            MaximumNumbersOfDecimals = 2, 
            MinimumSignificantFigures = 3, 
        } 
    };
    
    /// <summary>
    /// Geometry / length units
    /// </summary>
    public IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>()
    {
        Name = "Geometry",
        SelectedUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.mm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3, 
        } 
    };
    
    /// <summary>
    /// Forces / force units
    /// </summary>
    public IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>()
    {
        Name = "Force",
        SelectedUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.kN,
            MaximumNumbersOfDecimals = 2, 
            MinimumSignificantFigures = 3, 
        } 
    };
    
    /// <summary>
    /// Bending moments / moment units
    /// </summary>
    public IUnitConverter<BendingMoment> BendingMomentConverter { get; set; } = new UnitConverter<BendingMoment>()
    {
        Name = "Bending moment",
        SelectedUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.kNm,
            MaximumNumbersOfDecimals = 2, 
            MinimumSignificantFigures = 3, 
        } 
    };
    
    /// <summary>
    /// Frequency / frequency units
    /// </summary>
    public IUnitConverter<Frequency> FrequencyConverter { get; set; } = new UnitConverter<Frequency>()
    {
        Name = "Frequency",
        SelectedUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hz,
            MaximumNumbersOfDecimals = 2, 
            MinimumSignificantFigures = 3, 
        } 
    };
    
    /// <summary>
    /// Utilization
    /// </summary>
    public IUnitConverter<Number> UtilizationConverter { get; set; } = new UnitConverter<Number>()
    {
        Name = "Utilization",
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Percentage, 
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0, 
        } 
    };
    
    /// <summary>
    /// Relative deflection
    /// </summary>
    public IUnitConverter<Number> RelativeDeflectionConverter { get; set; } = new UnitConverter<Number>()
    {
        Name = "Relative deflection",
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Decimals, 
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0, 
        } 
    };
    
    /// <summary>
    /// Time / time units
    /// </summary>
    public IUnitConverter<Time> TimeConverter { get; set; } = new UnitConverter<Time>()
    {
        Name = "Time",
        SelectedUnit = new UnitSettings<Time>()
        {
            DefaultUnit = Time.Hour, 
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0, 
        } 
    };
    
    /// <summary>
    /// Stress / stress units
    /// </summary>
    public IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>()
    {
        Name = "Stress",
        SelectedUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.MPa,
            MaximumNumbersOfDecimals = 2, 
            MinimumSignificantFigures = 3, 
        } 
    };
}
