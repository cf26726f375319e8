/*
 * Groups one typed unit converter per physical quantity behind an interface, and UnitService
 * supplies a ready-made set of them. Most UnitService converters fill Name, SelectedUnit, the
 * imperial, metric and default settings, and a recommended-unit list, each setting pairing a unit
 * with a decimal cap and a minimum number of significant figures. A few converters fill only Name
 * and SelectedUnit. Reading DistributedForceConverter, SpecificWeightConverter or AngleConverter
 * on UnitService throws. Design calculations read XAxesConverter to format a beam location,
 * swallowing any exception it raises, and read UtilizationConverter to render the utilization
 * equation.
 */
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
    /// Kept apart from XAxesConverter even though both are typed by Lenght, so positions along the
    /// beam and cross-section or span dimensions can be shown in different units; UnitService gives
    /// millimetres to the first and metres to this one.
    /// </summary>
    IUnitConverter<Lenght> GeometryConverter { get; }
    /// <summary>
    /// Point forces; UnitService shows them in kN, or in kip under the imperial setting.
    /// </summary>
    IUnitConverter<Force> ForceConverter { get; }
    /// <summary>
    /// Callers holding a UnitService must not read this, since that implementation throws
    /// NotSupportedException instead of returning a converter.
    /// </summary>
    IUnitConverter<ForcePerUnitLength> DistributedForceConverter { get; }
    IUnitConverter<BendingMoment> BendingMomentConverter { get; }
    IUnitConverter<Frequency> FrequencyConverter { get; }
    /// <summary>
    /// IDesignCalculation.ToEquationBlock passes this converter into
    /// GetUtilizationLatexStringWithResults, so its settings decide how the utilization figure
    /// looks in every equation block.
    /// </summary>
    IUnitConverter<Number> UtilizationConverter { get; }
    /// <summary>
    /// The three Number-typed converters share one unit enum but keep separate settings, so
    /// changing how utilization is shown leaves relative deflection and relative stress unchanged.
    /// </summary>
    IUnitConverter<Number> RelativeDeflectionConverter { get; }
    IUnitConverter<Number> RelativeStressConverter { get; }
    IUnitConverter<Time> TimeConverter { get; }

    // derived units
    IUnitConverter<Area> AreaConverter { get; }
    /// <summary>
    /// The converters from here on cover quantities built from the base units, such as areas,
    /// section properties and stiffness.
    /// </summary>
    IUnitConverter<Stress> StressConverter { get; }
    IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; }
    IUnitConverter<Volume> SectionModulusConverter { get; }
    IUnitConverter<Density> DensityConverter { get; }
    IUnitConverter<SpecificWeight> SpecificWeightConverter { get; }
    /// <summary>
    /// Weight per unit length of the member; UnitService sets only its selected unit of kN_m.
    /// </summary>
    IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; }
    IUnitConverter<Stiffness> StiffnessConverter { get; }
    IUnitConverter<Angle> AngleConverter { get; }
    /// <summary>
    /// A default interface member: implementers get it without declaring it, and it hands back the
    /// very same object as StiffnessConverter, so bi-moments are shown with stiffness settings and
    /// any change to StiffnessConverter also changes them. UnitService does not declare it, so it
    /// is reachable only through an IUnitService reference.
    /// </summary>
    public IUnitConverter<Stiffness> BiMomentConverter => StiffnessConverter; // Default alias
}

/// <summary>
/// Each property initializer runs once per instance, so every new UnitService builds its own
/// converter objects; the public setters let a caller replace a single converter without touching
/// the others.
/// </summary>
public sealed class UnitService : IUnitService
{
    // base units
    public IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>()
    {
        Name = "X-axes",
        SelectedUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.mm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.inch,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.mm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.mm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
            Lenght.m,
            Lenght.cm,
            Lenght.mm,
            Lenght.feet,
            Lenght.inch
        ],
    };
    /// <summary>
    /// Metric defaults to metres and imperial to feet, both with at most two decimals and at least
    /// three significant figures.
    /// </summary>
    public IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>()
    {
        Name = "Geometry",
        SelectedUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.m,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.feet,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.m,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Lenght>()
        {
            DefaultUnit = Lenght.m,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
            Lenght.m,
            Lenght.cm,
            Lenght.mm,
            Lenght.feet,
            Lenght.inch,
        ],
    };
    /// <summary>
    /// Force settings: kN in the selected, metric and default slots, kip in the imperial slot; the
    /// recommended list also offers N and MN.
    /// </summary>
    public IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>()
    {
        Name = "Force",
        SelectedUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.kN,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.kip,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.kN,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Force>()
        {
            DefaultUnit = Force.kN,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
           Force.N,
            Force.kN,
            Force.MN,
            Force.kip
        ],
    };
    /// <summary>
    /// Throws NotSupportedException on every read, so code that walks all converters of an
    /// IUnitService must skip this one when given a UnitService.
    /// </summary>
    public IUnitConverter<ForcePerUnitLength> DistributedForceConverter => throw new NotSupportedException();
    /// <summary>
    /// Bending moments default to kNm, with kipft as the imperial default; kipin and MNm remain in
    /// the recommended list.
    /// </summary>
    public IUnitConverter<BendingMoment> BendingMomentConverter { get; set; } = new UnitConverter<BendingMoment>()
    {
        Name = "Bending moment",
        SelectedUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.kNm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.kipft,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.kNm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<BendingMoment>()
        {
            DefaultUnit = BendingMoment.kNm,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits =
        [
            BendingMoment.kNm,
            BendingMoment.MNm,
            BendingMoment.kipft,
            BendingMoment.kipin,
        ],
    };
    /// <summary>
    /// Frequency is Hz in every slot and Hz is the only recommended unit, so switching between
    /// imperial and metric never changes it.
    /// </summary>
    public IUnitConverter<Frequency> FrequencyConverter { get; set; } = new UnitConverter<Frequency>()
    {
        Name = "Frequency",
        SelectedUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultImperialUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultMetricUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        DefaultUnit = new UnitSettings<Frequency>()
        {
            DefaultUnit = Frequency.Hz,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3
        },
        RecomendedUnits = [Frequency.Hz],
    };
    /// <summary>
    /// Every slot shows a percentage with no decimals. Decimals stays available as the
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
        RecomendedUnits = [Number.Percentage, Number.Decimals]
    };
    /// <summary>
    /// Every slot uses plain decimals with a decimal cap of zero and a minimum of zero significant
    /// figures, and Decimals is the only recommended unit.
    /// </summary>
    public IUnitConverter<Number> RelativeDeflectionConverter { get; set; } = new UnitConverter<Number>()
    {
        Name = "Relative deflection",
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Decimals,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultImperialUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Decimals,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultMetricUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Decimals,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        DefaultUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Decimals,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 0,
        },
        RecomendedUnits = [Number.Decimals]
    };
    /// <summary>
    /// Only Name and SelectedUnit are set here, so the imperial, metric and default settings and
    /// the recommended list keep whatever UnitConverter provides when they are not assigned; the
    /// selected setting allows two decimals and two significant figures.
    /// </summary>
    public IUnitConverter<Number> RelativeStressConverter { get; set; } = new UnitConverter<Number>()
    {
        Name = "Relative stress",
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Decimals,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 2,
        },
    };
    /// <summary>
    /// Time is shown in seconds in every slot, with no decimals.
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
            DefaultUnit = Area.m2,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<Area>()
        {
            DefaultUnit = Area.feet2,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<Area>()
        {
            DefaultUnit = Area.m2,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<Area>()
        {
            DefaultUnit = Area.m2,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            Area.m2,
            Area.mm2,
            Area.feet2,
            Area.inch2
        ],
    };
    /// <summary>
    /// Stresses default to MPa, with ksi as the imperial default, and allow two decimals with at
    /// least three significant figures.
    /// </summary>
    public IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>()
    {
        Name = "Stress",
        SelectedUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.MPa,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.ksi,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.MPa,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<Stress>()
        {
            DefaultUnit = Stress.MPa,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            Stress.kPa,
            Stress.MPa,
            Stress.ksi,
            Stress.ksi
        ],
    };
    /// <summary>
    /// Second moments of area: the metric, default and selected slots use cm4 with no decimals,
    /// while the imperial slot uses inch4 with two decimals; all slots keep at least three
    /// significant figures.
    /// </summary>
    public IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; set; } = new UnitConverter<SecondMomentOfArea>()
    {
        Name = "Moment of inertia",
        SelectedUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.cm4,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.inch4,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.cm4,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<SecondMomentOfArea>()
        {
            DefaultUnit = SecondMomentOfArea.cm4,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            SecondMomentOfArea.cm4,
            SecondMomentOfArea.inch4,
            SecondMomentOfArea.mm4
        ],
    };
    /// <summary>
    /// Section moduli are held by a Volume-typed converter; cm3 with no decimals in the metric,
    /// default and selected slots, and inch3 with two decimals in the imperial slot.
    /// </summary>
    public IUnitConverter<Volume> SectionModulusConverter { get; set; } = new UnitConverter<Volume>()
    {
        Name = "Section modulus",
        SelectedUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.cm3,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultImperialUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.inch3,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
        DefaultMetricUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.cm3,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        DefaultUnit = new UnitSettings<Volume>()
        {
            DefaultUnit = Volume.cm3,
            MaximumNumbersOfDecimals = 0,
            MinimumSignificantFigures = 3,
        },
        RecomendedUnits =
        [
            Volume.cm3,
            Volume.inch3,
            Volume.m3,
        ],
    };
    /// <summary>
    /// Like RelativeStressConverter, only the selected unit of kg_m3 is set here.
    /// </summary>
    public IUnitConverter<Density> DensityConverter { get; set; } = new UnitConverter<Density>()
    {
        Name = "Density",
        SelectedUnit = new UnitSettings<Density>()
        {
            DefaultUnit = Density.kg_m3,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
    };
    /// <summary>
    /// Throws NotSupportedException when read, the same as DistributedForceConverter.
    /// </summary>
    public IUnitConverter<SpecificWeight> SpecificWeightConverter => throw new NotSupportedException();
    /// <summary>
    /// Only Name and SelectedUnit are set, with two decimals and at least three significant
    /// figures.
    /// </summary>
    public IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; set; } = new UnitConverter<WeightPerUnitLenght>()
    {
        Name = "Self weight",
        SelectedUnit = new UnitSettings<WeightPerUnitLenght>()
        {
            DefaultUnit = WeightPerUnitLenght.kN_m,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
    };
    /// <summary>
    /// Sets only the selected unit, kNm2; through the interface default, BiMomentConverter returns
    /// this same object.
    /// </summary>
    public IUnitConverter<Stiffness> StiffnessConverter { get; set; } = new UnitConverter<Stiffness>()
    {
        Name = "Stiffness",
        SelectedUnit = new UnitSettings<Stiffness>()
        {
            DefaultUnit = Stiffness.kNm2,
            MaximumNumbersOfDecimals = 2,
            MinimumSignificantFigures = 3,
        },
    };
    /// <summary>
    /// Throws NotSupportedException when read, so angles cannot be formatted through a UnitService.
    /// </summary>
    public IUnitConverter<Angle> AngleConverter => throw new NotSupportedException();

    /// <summary>
    /// One shared instance created on first use of the type; because its converter properties have
    /// setters, assigning a converter on Default changes it for every caller of Default, while new
    /// UnitService() starts again from the settings above.
    /// </summary>
    public static UnitService Default { get; } = new();
}
