/*
 * Holds, as an IUnitService, the unit converters used to show each kind of quantity, with one
 * settable property per quantity. Most converters carry a display name, a selected unit setting,
 * separate imperial, metric and general defaults, and a list of recommended units. Each setting
 * pairs a unit with a maximum number of decimals and a minimum number of significant figures.
 * Every setting is its own object, so changing one converter's selected setting leaves its
 * defaults and the other converters untouched. Stress and Force set only a selected unit.
 */
using Newtonsoft.Json;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Collections.Generic;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public class UnitService : IUnitService
    {
        /// <summary>
        /// Length converter for the X axis. The selected, metric and general settings use mm and
        /// the imperial default is inch, all with 2 decimals and 3 significant figures. The
        /// recommended list holds three metric and two imperial lengths, m, cm, mm, feet and inch.
        /// </summary>
        public IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>
        {
            Name = "X-axes",
            SelectedUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.mm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.inch,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.mm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.mm,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<Lenght>
            {
                Lenght.m,
                Lenght.cm,
                Lenght.mm,
                Lenght.feet,
                Lenght.inch
            }
        };
        /// <summary>
        /// Geometry lengths start in m in the selected, metric and general settings and in feet in
        /// the imperial one. Rounding and the recommended list match the X-axes converter, so the
        /// two differ only in the length unit they start with.
        /// </summary>
        public IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>
        {
            Name = "Geometry",
            SelectedUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.feet,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<Lenght>
            {
                DefaultUnit = Lenght.m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<Lenght>
            {
                Lenght.m,
                Lenght.cm,
                Lenght.mm,
                Lenght.feet,
                Lenght.inch
            }
        };
        /// <summary>
        /// Area starts in cm2, with inch2 as the imperial default and 2 decimals throughout. The
        /// recommended list adds two more metric units, in the order cm2, mm2, inch2, m2.
        /// </summary>
        public IUnitConverter<Area> AreaConverter { get; set; } = new UnitConverter<Area>
        {
            Name = "Area",
            SelectedUnit = new UnitSettings<Area>
            {
                DefaultUnit = Area.cm2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<Area>
            {
                DefaultUnit = Area.inch2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<Area>
            {
                DefaultUnit = Area.cm2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<Area>
            {
                DefaultUnit = Area.cm2,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<Area>
            {
                Area.cm2,
                Area.mm2,
                Area.inch2,
                Area.m2
            }
        };
        /// <summary>
        /// Slope is a plain number, so every setting, imperial included, uses Number.Decimals. The
        /// recommended list has that single entry, so the imperial and metric defaults are
        /// identical.
        /// </summary>
        public IUnitConverter<Number> SlopeConverter { get; set; } = new UnitConverter<Number>
        {
            Name = "Slope",
            SelectedUnit = new UnitSettings<Number>
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<Number>
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<Number>
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<Number>
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<Number>
            {
                Number.Decimals
            }
        };
        /// <summary>
        /// Only the selected unit, MPa, is set here, with 2 decimals and 3 significant figures. The
        /// name, defaults and recommended units are left to whatever UnitConverter has when they
        /// are not assigned.
        /// </summary>
        public IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>
        {
            SelectedUnit = new UnitSettings<Stress>
            {
                DefaultUnit = Stress.MPa,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
        /// <summary>
        /// Moment of inertia is shown in cm4 with 0 decimals in the selected, metric and general
        /// settings. The imperial default of inch4 keeps 2 decimals, so switching systems also
        /// changes the rounding. mm4 is recommended as well.
        /// </summary>
        public IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; set; } = new UnitConverter<SecondMomentOfArea>
        {
            Name = "Moment of inertia",
            SelectedUnit = new UnitSettings<SecondMomentOfArea>
            {
                DefaultUnit = SecondMomentOfArea.cm4,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<SecondMomentOfArea>
            {
                DefaultUnit = SecondMomentOfArea.inch4,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<SecondMomentOfArea>
            {
                DefaultUnit = SecondMomentOfArea.cm4,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<SecondMomentOfArea>
            {
                DefaultUnit = SecondMomentOfArea.cm4,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<SecondMomentOfArea>
            {
                SecondMomentOfArea.cm4,
                SecondMomentOfArea.inch4,
                SecondMomentOfArea.mm4,
            }
        };
        /// <summary>
        /// Section modulus follows the same split as moment of inertia: cm3 with 0 decimals for
        /// metric and inch3 with 2 decimals for imperial. The recommended list adds m3 but has no
        /// mm3.
        /// </summary>
        public IUnitConverter<Volume> SectionModulusConverter { get; set; } = new UnitConverter<Volume>
        {
            Name = "Section modulus",
            SelectedUnit = new UnitSettings<Volume>
            {
                DefaultUnit = Volume.cm3,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<Volume>
            {
                DefaultUnit = Volume.inch3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<Volume>
            {
                DefaultUnit = Volume.cm3,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<Volume>
            {
                DefaultUnit = Volume.cm3,
                MaximumNumbersOfDecimals = 0,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<Volume>
            {
                Volume.cm3,
                Volume.inch3,
                Volume.m3
            }
        };
        /// <summary>
        /// Density uses kg_m3 for the selected, metric and general settings and lb_ft3 for
        /// imperial, all with 2 decimals. The recommended list holds only these two units.
        /// </summary>
        public IUnitConverter<Density> DensityConverter { get; set; } = new UnitConverter<Density>
        {
            Name = "Density",
            SelectedUnit = new UnitSettings<Density>
            {
                DefaultUnit = Density.kg_m3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<Density>
            {
                DefaultUnit = Density.lb_ft3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<Density>
            {
                DefaultUnit = Density.kg_m3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<Density>
            {
                DefaultUnit = Density.kg_m3,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<Density>
            {
                Density.kg_m3,
                Density.lb_ft3
            }
        };
        /// <summary>
        /// As with the stress converter, only the selected unit is set, here kN with 2 decimals and
        /// 3 significant figures. There is no name, no imperial or metric default and no
        /// recommended list.
        /// </summary>
        public IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>
        {
            SelectedUnit = new UnitSettings<Force>
            {
                DefaultUnit = Force.kN,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
        /// <summary>
        /// Self weight per length uses kg_m for the selected, metric and general settings and lb_ft
        /// for imperial, all rounded the same way. Only these two units are recommended.
        /// </summary>
        public IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; set; } = new UnitConverter<WeightPerUnitLenght>
        {
            Name = "Self Weight",
            SelectedUnit = new UnitSettings<WeightPerUnitLenght>
            {
                DefaultUnit = WeightPerUnitLenght.kg_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<WeightPerUnitLenght>
            {
                DefaultUnit = WeightPerUnitLenght.lb_ft,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<WeightPerUnitLenght>
            {
                DefaultUnit = WeightPerUnitLenght.kg_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<WeightPerUnitLenght>
            {
                DefaultUnit = WeightPerUnitLenght.kg_m,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<WeightPerUnitLenght>
            {
                WeightPerUnitLenght.kg_m,
                WeightPerUnitLenght.lb_ft
            }
        };
        /// <summary>
        /// Warping uses sixth-power units: cm6 for the selected, metric and general settings and
        /// inch6 for imperial. All of them keep 2 decimals, unlike the 0-decimal metric settings of
        /// moment of inertia and section modulus. mm6 is also recommended.
        /// </summary>
        public IUnitConverter<FourthMomentOfArea> WarpingConverter { get; set; } = new UnitConverter<FourthMomentOfArea>
        {
            Name = "Warping",
            SelectedUnit = new UnitSettings<FourthMomentOfArea>
            {
                DefaultUnit = FourthMomentOfArea.cm6,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultImperialUnit = new UnitSettings<FourthMomentOfArea>
            {
                DefaultUnit = FourthMomentOfArea.inch6,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultMetricUnit = new UnitSettings<FourthMomentOfArea>
            {
                DefaultUnit = FourthMomentOfArea.cm6,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            DefaultUnit = new UnitSettings<FourthMomentOfArea>
            {
                DefaultUnit = FourthMomentOfArea.cm6,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            },
            RecomendedUnits = new List<FourthMomentOfArea>
            {
                FourthMomentOfArea.cm6,
                FourthMomentOfArea.inch6,
                FourthMomentOfArea.mm6
            }
        };
    }
}
