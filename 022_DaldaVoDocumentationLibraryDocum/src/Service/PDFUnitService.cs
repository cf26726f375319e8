/*
 * Holds the unit and number-format settings for each kind of quantity written into the PDF. An
 * instance travels inside the documentation input and is passed to the design check generator.
 * Each property is an init-only converter that is built anew for every instance. A caller can
 * therefore replace any one converter in an object initializer without affecting the others, and
 * changing settings on one instance never alters another instance. Thirteen converters set a name,
 * a selected unit, imperial, metric and plain defaults, and a list of recommended units. The time,
 * density and frequency converters set only a selected unit.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.Documentation.Library.Documentation.Service
{
    /// <summary>
    /// In every named converter, the selected unit equals both the metric default and the plain
    /// default, so output starts in metric units. Each recommended list contains both the metric
    /// and the imperial default. The first converter, for the X axes, uses metres (feet in
    /// imperial), allows at most two decimals and at least three significant figures, and
    /// recommends mm, cm, m, inch and feet.
    /// </summary>
    public class PDFUnitService
    {
        //X axes
        public IUnitConverter<Lenght> XAxesConverter { get; init; } = new UnitConverter<Lenght>()
        {
            Name = "X-axes",
            SelectedUnit = new UnitSettings<Lenght>()
            {
                DefaultUnit = Lenght.m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3,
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
                MinimumSignificantFigures = 3,
            },

            DefaultUnit = new UnitSettings<Lenght>()
            {
                DefaultUnit = Lenght.m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3,
            },

            RecomendedUnits = new List<Lenght> { Lenght.mm, Lenght.cm, Lenght.m, Lenght.inch, Lenght.feet },
        };

        /// <summary>
        /// Geometry uses the same length type and the same recommended units as the X axes, but
        /// defaults to millimetres (inches in imperial). The two length converters are independent,
        /// so one can stay in m while the other uses mm, as here.
        /// </summary>
        public IUnitConverter<Lenght> GeometryConverter { get; init; } = new UnitConverter<Lenght>()
        {
            Name = "Geometry",
            SelectedUnit = new UnitSettings<Lenght>()
            {
                DefaultUnit = Lenght.mm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3,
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
                MinimumSignificantFigures = 3,
            },

            DefaultUnit = new UnitSettings<Lenght>()
            {
                DefaultUnit = Lenght.mm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<Lenght> { Lenght.mm, Lenght.cm, Lenght.m, Lenght.inch, Lenght.feet },
        };

        /// <summary>
        /// Force defaults to kN (kip in imperial), and N and lbf are also offered. All four
        /// settings allow at most two decimals with at least three significant figures, which is
        /// the pattern most converters in this class follow.
        /// </summary>
        public IUnitConverter<Force> ForceConverter { get; init; } = new UnitConverter<Force>()
        {
            Name = "Force",
            SelectedUnit = new UnitSettings<Force>()
            {
                DefaultUnit = Force.kN,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3,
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
                MinimumSignificantFigures = 3,
            },

            RecomendedUnits = new List<Force> { Force.N, Force.kN, Force.lbf, Force.kip }
        };

        /// <summary>
        /// Distributed force defaults to kN_m (kip_ft in imperial). The recommended list mixes
        /// per-millimetre, per-metre, per-inch and per-foot units from both systems, so users of
        /// either system find a familiar choice.
        /// </summary>
        public IUnitConverter<ForcePerUnitLength> DistributedForceConverter { get; init; } = new UnitConverter<ForcePerUnitLength>()
        {
            Name = "Distributed force",
            SelectedUnit = new UnitSettings<ForcePerUnitLength>()
            {
                DefaultUnit = ForcePerUnitLength.kN_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultImperialUnit = new UnitSettings<ForcePerUnitLength>()
            {
                DefaultUnit = ForcePerUnitLength.kip_ft,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultMetricUnit = new UnitSettings<ForcePerUnitLength>()
            {
                DefaultUnit = ForcePerUnitLength.kN_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultUnit = new UnitSettings<ForcePerUnitLength>()
            {
                DefaultUnit = ForcePerUnitLength.kN_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<ForcePerUnitLength> { ForcePerUnitLength.N_mm, ForcePerUnitLength.kip_in, ForcePerUnitLength.N_m, ForcePerUnitLength.kN_m, ForcePerUnitLength.lbf_in, ForcePerUnitLength.kip_in, ForcePerUnitLength.lbf_ft, ForcePerUnitLength.kip_ft }
        };

        /// <summary>
        /// Bending moment defaults to kNm (kipft in imperial). Nm and lbfft are the other
        /// recommended units, one from each system.
        /// </summary>
        public IUnitConverter<BendingMoment> BendingMomentConverter { get; init; } = new UnitConverter<BendingMoment>()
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

            RecomendedUnits = new List<BendingMoment> { BendingMoment.kNm, BendingMoment.Nm, BendingMoment.kipft, BendingMoment.lbfft }
        };

        /// <summary>
        /// Utilization is a percentage with zero decimals and zero minimum significant figures in
        /// every setting, including imperial. Switching the unit system therefore leaves it
        /// unchanged. Decimals is the only other unit offered.
        /// </summary>
        public IUnitConverter<Number> UtilizationConverter { get; init; } = new UnitConverter<Number>()
        {
            Name = "Utilization",
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },
            DefaultImperialUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },
            DefaultMetricUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },
            DefaultUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },
            RecomendedUnits = new List<Number> { Number.Percentage, Number.Decimals }
        };

        /// <summary>
        /// Stress defaults to MPa (ksi in imperial). Psi is the third recommended unit, which gives
        /// imperial users a choice of two scales.
        /// </summary>
        public IUnitConverter<Stress> StressConverter { get; init; } = new UnitConverter<Stress>()
        {
            Name = "Stress",
            SelectedUnit = new UnitSettings<Stress>()
            {
                DefaultUnit = Stress.MPa,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultImperialUnit = new UnitSettings<Stress>()
            {
                DefaultUnit = Stress.ksi,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultMetricUnit = new UnitSettings<Stress>()
            {
                DefaultUnit = Stress.MPa,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultUnit = new UnitSettings<Stress>()
            {
                DefaultUnit = Stress.MPa,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<Stress> { Stress.MPa, Stress.psi, Stress.ksi }
        };

        /// <summary>
        /// Slope uses a percentage in all four settings, like utilization. Unlike utilization, it
        /// keeps two decimals and three significant figures. It recommends only Percentage, so no
        /// other unit is offered.
        /// </summary>
        public IUnitConverter<Number> SlopeConverter { get; init; } = new UnitConverter<Number>()
        {
            Name = "Slope",
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultImperialUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultMetricUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<Number> { Number.Percentage }
        };

        /// <summary>
        /// The selected and metric default for moment of inertia is cm4, shown with no decimals.
        /// The imperial default is in4, with two decimals.
        /// </summary>
        public IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; init; } = new UnitConverter<SecondMomentOfArea>()
        {
            Name = "Moment of inertia",
            SelectedUnit = new UnitSettings<SecondMomentOfArea>()
            {
                DefaultUnit = SecondMomentOfArea.cm4,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },

            DefaultImperialUnit = new UnitSettings<SecondMomentOfArea>()
            {
                DefaultUnit = SecondMomentOfArea.inch4,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultMetricUnit = new UnitSettings<SecondMomentOfArea>()
            {
                DefaultUnit = SecondMomentOfArea.cm4,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },

            DefaultUnit = new UnitSettings<SecondMomentOfArea>()
            {
                DefaultUnit = SecondMomentOfArea.cm4,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<SecondMomentOfArea> { SecondMomentOfArea.cm4, SecondMomentOfArea.inch4 },
        };

        /// <summary>
        /// Area defaults to mm2 (inch2 in imperial). Cm2 and feet2 are also recommended, which
        /// gives a smaller and a larger unit in each system.
        /// </summary>
        public IUnitConverter<Area> AreaConverter { get; init; } = new UnitConverter<Area>()
        {
            Name = "Area",
            SelectedUnit = new UnitSettings<Area>()
            {
                DefaultUnit = Area.mm2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultImperialUnit = new UnitSettings<Area>()
            {
                DefaultUnit = Area.inch2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultMetricUnit = new UnitSettings<Area>()
            {
                DefaultUnit = Area.mm2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultUnit = new UnitSettings<Area>()
            {
                DefaultUnit = Area.mm2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<Area> { Area.mm2, Area.cm2, Area.inch2, Area.feet2 },
        };

        /// <summary>
        /// Section modulus is stored as a Volume converter. Like moment of inertia, it shows no
        /// decimals in metric (mm3) but two in imperial (inch3), and it also recommends cm3.
        /// </summary>
        public IUnitConverter<Volume> SectionModulusConverter { get; init; } = new UnitConverter<Volume>()
        {
            Name = "Section modulus",
            SelectedUnit = new UnitSettings<Volume>()
            {
                DefaultUnit = Volume.mm3,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },

            DefaultImperialUnit = new UnitSettings<Volume>()
            {
                DefaultUnit = Volume.inch3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultMetricUnit = new UnitSettings<Volume>()
            {
                DefaultUnit = Volume.mm3,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },

            DefaultUnit = new UnitSettings<Volume>()
            {
                DefaultUnit = Volume.mm3,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<Volume> { Volume.mm3, Volume.inch3, Volume.cm3 },
        };

        /// <summary>
        /// Self weight uses the weight-per-length type rather than the force-per-length type of the
        /// distributed force converter. It defaults to kN_m (lb_ft in imperial), and those two are
        /// its only recommended units.
        /// </summary>
        public IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; init; } = new UnitConverter<WeightPerUnitLenght>()
        {
            Name = "Self Weight",
            SelectedUnit = new UnitSettings<WeightPerUnitLenght>()
            {
                DefaultUnit = WeightPerUnitLenght.kN_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultImperialUnit = new UnitSettings<WeightPerUnitLenght>()
            {
                DefaultUnit = WeightPerUnitLenght.lb_ft,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultMetricUnit = new UnitSettings<WeightPerUnitLenght>()
            {
                DefaultUnit = WeightPerUnitLenght.kN_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            DefaultUnit = new UnitSettings<WeightPerUnitLenght>()
            {
                DefaultUnit = WeightPerUnitLenght.kN_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },

            RecomendedUnits = new List<WeightPerUnitLenght> { WeightPerUnitLenght.kN_m, WeightPerUnitLenght.lb_ft },
        };

        /// <summary>
        /// Relative deflection is a plain decimal number with zero decimals and zero minimum
        /// significant figures in every setting. Decimals is its only recommended unit, so
        /// unit-system switching has no effect on it.
        /// </summary>
        public IUnitConverter<Number> RelativeDeflectionConverter { get; init; } = new UnitConverter<Number>()
        {
            Name = "Relative deflection",
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },

            DefaultImperialUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },

            DefaultMetricUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },

            DefaultUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            },

            RecomendedUnits = new List<Number> { Number.Decimals }
        };

        /// <summary>
        /// Time, density and frequency set only SelectedUnit. Their name, defaults and recommended
        /// units are left at whatever UnitConverter provides on its own. Time uses seconds with no
        /// decimals and no minimum significant figures.
        /// </summary>
        public IUnitConverter<Time> TimeConverter { get; init; } = new UnitConverter<Time>()
        {
            SelectedUnit = new UnitSettings<Time>()
            {
                DefaultUnit = Time.Second,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0,
            }
        };

        /// <summary>
        /// Density uses kg_m3 with at most two decimals and at least three significant figures. It
        /// has no imperial or metric default set here.
        /// </summary>
        public IUnitConverter<Density> DensityConverter { get; init; } = new UnitConverter<Density>()
        {
            SelectedUnit = new UnitSettings<Density>()
            {
                DefaultUnit = Density.kg_m3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3,
            }
        };

        /// <summary>
        /// Frequency uses Hz with the common setting of two decimals and three significant figures.
        /// It is the last of the three converters that set only a selected unit.
        /// </summary>
        public IUnitConverter<Frequency> FrequencyConverter { get; init; } = new UnitConverter<Frequency>()
        {
            SelectedUnit = new UnitSettings<Frequency>()
            {
                DefaultUnit = Frequency.Hz,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
    }
}
