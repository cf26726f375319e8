/*
 * Holds one process-wide converter per physical quantity, each created with a default unit, a cap
 * on decimals and a minimum count of significant figures. The properties are static and settable,
 * so any code can swap a converter, and every later read of that property gets the new one.
 * Lengths have two converters, one set to centimetres and one to millimetres.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.DesktopUI.Library.Services
{
    public static class UnitService
    {
       /// <summary>
       /// Set to centimetres, while GeometryConverter below is set to millimetres; both keep two
       /// decimals and three significant figures.
       /// </summary>
       public static IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>()
        {
            SelectedUnit = new UnitSettings<Lenght>()
            {
                DefaultUnit = Lenght.cm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
        public static IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>()
        {
            SelectedUnit = new UnitSettings<Lenght>()
            {
                DefaultUnit = Lenght.mm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };

        /// <summary>
        /// Force in kilonewtons and bending moment in kilonewton metres share the two-decimal,
        /// three-figure limits used by most converters here.
        /// </summary>
        public static IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>()
        {
            SelectedUnit = new UnitSettings<Force>()
            {
                DefaultUnit = Force.kN,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
        public static IUnitConverter<BendingMoment> BendingMomentConverter { get; set; } = new UnitConverter<BendingMoment>()
        {
            SelectedUnit = new UnitSettings<BendingMoment>()
            {
                DefaultUnit = BendingMoment.kNm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };

        /// <summary>
        /// Frequency defaults to hertz, with two decimals and three figures.
        /// </summary>
        public static IUnitConverter<Frequency> FrequencyConverter { get; set; } = new UnitConverter<Frequency>()
        {
            SelectedUnit = new UnitSettings<Frequency>()
            {
                DefaultUnit = Frequency.Hz,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };

        /// <summary>
        /// Utilization uses the Percentage unit of Number with zero decimals and zero significant
        /// figures; relative deflection and time below also use zero for both.
        /// </summary>
        public static IUnitConverter<Number> UtilizationConverter { get; set; } = new UnitConverter<Number>()
        {
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Percentage,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            }
        };

        /// <summary>
        /// Relative deflection shares the Number quantity with utilization but defaults to Decimals
        /// instead of Percentage.
        /// </summary>
        public static IUnitConverter<Number> RelativeDeflectionConverter { get; set; } = new UnitConverter<Number>()
        {
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            }
        };
        /// <summary>
        /// Time defaults to days, with the same zero limits.
        /// </summary>
        public static IUnitConverter<Time> TimeConverter { get; set; } = new UnitConverter<Time>()
        {
            SelectedUnit = new UnitSettings<Time>()
            {
                DefaultUnit = Time.Day,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 0
            }
        };

        /// <summary>
        /// Stress in MPa and area in cm2 keep two decimals and three figures.
        /// </summary>
        public static IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>()
        {
            SelectedUnit = new UnitSettings<Stress>()
            {
                DefaultUnit = Stress.MPa,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
        public static IUnitConverter<Area> AreaConverter { get; set; } = new UnitConverter<Area>()
        {
            SelectedUnit = new UnitSettings<Area>()
            {
                DefaultUnit = Area.cm2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
        /// <summary>
        /// Second moment of area in cm4 and section modulus, typed as Volume in cm3, allow no
        /// decimals but keep the three-figure minimum.
        /// </summary>
        public static IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; set; } = new UnitConverter<SecondMomentOfArea>()
        {
            SelectedUnit = new UnitSettings<SecondMomentOfArea>()
            {
                DefaultUnit = SecondMomentOfArea.cm4,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            }
        };
        public static IUnitConverter<Volume> SectionModulusConverter { get; set; } = new UnitConverter<Volume>()
        {
            SelectedUnit = new UnitSettings<Volume>()
            {
                DefaultUnit = Volume.cm3,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            }
        };
        /// <summary>
        /// Density in kg/m3 and self weight per length in kg/m return to two decimals and three
        /// figures.
        /// </summary>
        public static IUnitConverter<Density> DensityConverter { get; set; } = new UnitConverter<Density>()
        {
            SelectedUnit = new UnitSettings<Density>()
            {
                DefaultUnit = Density.kg_m3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };

        public static IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; set; } = new UnitConverter<WeightPerUnitLenght>()
        {
            SelectedUnit = new UnitSettings<WeightPerUnitLenght>()
            {
                DefaultUnit = WeightPerUnitLenght.kg_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };

       
    }
}
