using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Library.Services;

/// <summary>
/// Provides a collection of unit converters. 
/// </summary>
public interface IUnitService
{
    // base units
    IUnitConverter<Lenght> XAxesConverter { get; }
    /// <summary>
    /// This is kept apart from XAxesConverter, although both are lengths, so section geometry and
    /// positions along the beam can use different units. The defaults are metres and feet here,
    /// against millimetres and inches for XAxesConverter. GetLocationInfo in IDesignCalculation
    /// uses XAxesConverter for report locations.
    /// </summary>
    IUnitConverter<Lenght> GeometryConverter { get; }
    IUnitConverter<Force> ForceConverter { get; }
    IUnitConverter<ForcePerUnitLength> DistributedForceConverter { get; }
    IUnitConverter<BendingMoment> BendingMomentConverter { get; }
    IUnitConverter<Frequency> FrequencyConverter { get; }
    /// <summary>
    /// The default ToEquationBlock of IDesignCalculation also uses this to render the utilization
    /// line of every equation block.
    /// </summary>
    IUnitConverter<Number> UtilizationConverter { get; }
    IUnitConverter<Number> RelativeDeflectionConverter { get; }
    IUnitConverter<Number> RelativeStressConverter { get; }
    IUnitConverter<Time> TimeConverter { get; }

    // derived units
    IUnitConverter<Area> AreaConverter { get; }
    IUnitConverter<Stress> StressConverter { get; }
    IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; }
    IUnitConverter<Volume> SectionModulusConverter { get; }
    IUnitConverter<Density> DensityConverter { get; }
    IUnitConverter<SpecificWeight> SpecificWeightConverter { get; }
    IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; }
    IUnitConverter<Stiffness> StiffnessConverter { get; }
    IUnitConverter<Angle> AngleConverter { get; }
    /// <summary>
    /// This is a default interface member. Implementations that do not declare it, UnitService
    /// included, return the StiffnessConverter instance itself, so a unit change made through one
    /// is seen through the other. It is reachable only through an IUnitService reference.
    /// </summary>
    public IUnitConverter<Stiffness> BiMomentConverter => StiffnessConverter; // Default alias
}

/// <summary>
/// Property initializers create every converter below separately for each UnitService instance, so
/// separate instances never share settings. Only the static Default instance is shared.
/// SelectedUnit, DefaultUnit and the metric and imperial defaults are distinct UnitSettings objects
/// even where their values match, so editing one leaves the others as they were. Wherever all four
/// are set, SelectedUnit starts out equal to the metric default.
/// </summary>
public sealed class UnitService : IUnitService
{
    // base units
    public IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>()
    {
        Name = "X-axes",
        SelectedUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Millimeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Inch,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Millimeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Millimeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
            Lenght.Meter,
            Lenght.Centimeter,
            Lenght.Millimeter,
            Lenght.Foot,
            Lenght.Inch
        ],
    };
    /// <summary>
    /// The metric default is metres and the imperial default is feet, one step coarser than the
    /// millimetres and inches of XAxesConverter.
    /// </summary>
    public IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>()
    {
        Name = "Geometry",
        SelectedUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Meter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Foot,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Meter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.Meter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
            Lenght.Meter,
            Lenght.Centimeter,
            Lenght.Millimeter,
            Lenght.Foot,
            Lenght.Inch,
        ],
    };
    /// <summary>
    /// Force pairs with BendingMomentConverter, kilonewton with kilonewton metre and kip with kip
    /// foot. A switch between metric and imperial should therefore change both.
    /// </summary>
    public IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>()
    {
        Name = "Force",
        SelectedUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.Kilonewton,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.Kip,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.Kilonewton,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.Kilonewton,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
           Force.Newton,
            Force.Kilonewton,
            Force.Meganewton,
            Force.Kip
        ],
    };
    public IUnitConverter<ForcePerUnitLength> DistributedForceConverter => throw new NotSupportedException();
    public IUnitConverter<BendingMoment> BendingMomentConverter { get; set; } = new UnitConverter<BendingMoment>()
    {
        Name = "Bending moment",
        SelectedUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.KilonewtonMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.KipFoot,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.KilonewtonMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.KilonewtonMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
            BendingMoment.KilonewtonMeter,
            BendingMoment.MeganewtonMeter,
            BendingMoment.KipFoot,
            BendingMoment.KipInch,
        ],
    };
    /// <summary>
    /// Hertz fills every slot, so the metric and imperial defaults give the same display.
    /// </summary>
    public IUnitConverter<Frequency> FrequencyConverter { get; set; } = new UnitConverter<Frequency>()
    {
        Name = "Frequency",
        SelectedUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hertz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hertz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hertz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hertz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits = [Frequency.Hertz],
    };
    /// <summary>
    /// Every slot shows a percentage with no decimals. DecimalPart stays available as the
    /// alternative in the recommended list.
    /// </summary>
    public IUnitConverter<Number> UtilizationConverter { get; set; } = new UnitConverter<Number>()
    {
        Name = "Utilization",
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Percentage,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultImperialUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Percentage,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultMetricUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Percentage,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Percentage,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        RecomendedUnits = [Number.Percentage, Number.DecimalPart]
    };
    public IUnitConverter<Number> RelativeDeflectionConverter { get; set; } = new UnitConverter<Number>()
    {
        Name = "Relative deflection",
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.DecimalPart,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultImperialUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.DecimalPart,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultMetricUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.DecimalPart,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.DecimalPart,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        RecomendedUnits = [Number.DecimalPart]
    };
    public IUnitConverter<Number> RelativeStressConverter { get; set; } = new UnitConverter<Number>()
    {
        Name = "Relative stress",
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.DecimalPart,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 2,
        },
    };
    /// <summary>
    /// Seconds are the only unit offered, and every slot shows them without decimals.
    /// </summary>
    public IUnitConverter<Time> TimeConverter { get; set; } = new UnitConverter<Time>()
    {
        Name = "Time",
        SelectedUnit = new UnitSettings<Time>()
        {
            DefaultUnit = Time.Second,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultImperialUnit = new UnitSettings<Time>()
        {
            DefaultUnit = Time.Second,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultMetricUnit = new UnitSettings<Time>()
        {
            DefaultUnit = Time.Second,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultUnit = new UnitSettings<Time>()
        {
            DefaultUnit = Time.Second,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        RecomendedUnits =
        [
            Time.Second
        ],
    };

    // derived units
    public IUnitConverter<Area> AreaConverter { get; set; } = new UnitConverter<Area>()
    {
        Name = "Area",
        SelectedUnit = new UnitSettings<Area>()
        {
            DefaultUnit = Area.SquareMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<Area>()
        {
            DefaultUnit = Area.SquareFoot,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<Area>()
        {
            DefaultUnit = Area.SquareMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<Area>()
        {
            DefaultUnit = Area.SquareMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            Area.SquareMeter,
            Area.SquareMillimeter,
            Area.SquareFoot,
            Area.SquareInch
        ],
    };
    /// <summary>
    /// The imperial default, KilopoundPerSquareInch, and KipPerSquareInch both appear in the
    /// recommended list as separate entries.
    /// </summary>
    public IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>()
    {
        Name = "Stress",
        SelectedUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.Megapascal,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.KilopoundPerSquareInch,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.Megapascal,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.Megapascal,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            Stress.Kilopascal,
            Stress.Megapascal,
            Stress.KipPerSquareInch,
            Stress.KilopoundPerSquareInch
        ],
    };
    /// <summary>
    /// The metric default shows no decimals while the imperial default allows two. SelectedUnit and
    /// DefaultUnit copy the metric values, so a change to the metric precision should be made in
    /// all three.
    /// </summary>
    public IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; set; } = new UnitConverter<SecondMomentOfArea>()
    {
        Name = "Moment of inertia",
        SelectedUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.CentimeterQuad,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.InchQuad,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.CentimeterQuad,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.CentimeterQuad,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            SecondMomentOfArea.CentimeterQuad,
            SecondMomentOfArea.InchQuad,
            SecondMomentOfArea.MillimeterQuad
        ],
    };
    /// <summary>
    /// This follows the same split as MomentOfInertiaConverter: whole cubic centimetres for metric
    /// and two decimals for cubic inches.
    /// </summary>
    public IUnitConverter<Volume> SectionModulusConverter { get; set; } = new UnitConverter<Volume>()
    {
        Name = "Section modulus",
        SelectedUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.CubicCentimeter,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.InchCube,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.CubicCentimeter,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.CubicCentimeter,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            Volume.CubicCentimeter,
            Volume.InchCube,
            Volume.CubicMeter,
        ],
    };
    public IUnitConverter<Density> DensityConverter { get; set; } = new UnitConverter<Density>()
    {
        Name = "Density",
        SelectedUnit = new UnitSettings<Density>()
        {
            DefaultUnit = Density.KilogramPerCubicMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
    };
    public IUnitConverter<SpecificWeight> SpecificWeightConverter => throw new NotSupportedException();
    public IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; set; } = new UnitConverter<WeightPerUnitLenght>()
    {
        Name = "Self weight",
        SelectedUnit = new UnitSettings<WeightPerUnitLenght>()
        {
            DefaultUnit = WeightPerUnitLenght.KilonewtonPerMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
    };
    public IUnitConverter<Stiffness> StiffnessConverter { get; set; } = new UnitConverter<Stiffness>()
    {
        Name = "Stiffness",
        SelectedUnit = new UnitSettings<Stiffness>()
        {
            DefaultUnit = Stiffness.KilonewtonSquareMeter,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
    };
    public IUnitConverter<Angle> AngleConverter => throw new NotSupportedException();

    /// <summary>
    /// This shared instance serves callers that have no service of their own. Its converters are
    /// settable and mutable, so a change made through Default is seen by every user of Default for
    /// the life of the process.
    /// </summary>
    public static UnitService Default { get; } = new();
}
