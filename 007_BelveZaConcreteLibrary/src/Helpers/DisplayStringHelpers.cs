/*
 * Produces colour-tagged utilization text: a green or red tag, the displayed value, a LaTeX
 * less-or-equal command and the displayed limit 1. When no converter is given, a default one is
 * built.
 */
using System;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Concrete.Library.Extension;
using BelveZa.Concrete.Library.EN1992_1_1;
using MathNet.Numerics;

namespace BelveZa.Concrete.Library.Helpers
{
    public static class DisplayStringHelpers
    {
        public static string GetUtilizationString(double Utilization, IUnitConverter<GarveZa.Library.Units.Number>? unitConverter)
        {
            if (unitConverter == null)
            {
                unitConverter = GetDefaultUnitConverter();
            }
            double silderValue = unitConverter.GetValue(1);
            // Both the limit and the value are converted and rounded to the unit's decimal count
            // before comparing. If the converter returns values unchanged and uses two decimals,
            // 1.004 and 1 both round to 1.00, so the check passes and is green.
            double silderValueRounded = Math.Round(silderValue, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);
            double utilizationConverted;
            if (double.IsNaN(Utilization))
            {
                // NaN is kept as NaN. Any comparison with NaN is false, so GetColorString then
                // returns red.
                utilizationConverted = double.NaN;
            }
            else
            {
                double tempValue = unitConverter.GetValue(Utilization);
                utilizationConverted = Math.Round(tempValue, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);
            }
            string colorString = GetColorString(utilizationConverted, silderValueRounded);
            string utilizationString = colorString + unitConverter.GetDisplayString(Utilization) + "\\leq " + unitConverter.GetDisplayString(1);
            return utilizationString;
        }
        public static string GetColorString(double utilization, double maxUtilization)
        {
            string colorString;
            // Equality counts as passing, so a utilization exactly at the limit is green.
            if (utilization <= maxUtilization)
            {
                colorString = "[green]";
            }
            else
            {
                colorString = "[red]";
            }
            return colorString;
        }

        public static IUnitConverter<GarveZa.Library.Units.Number> GetDefaultUnitConverter()
        {
            // The default converter shows at most two decimals, with its unit cast from 1.
            UnitConverter<GarveZa.Library.Units.Number> defaultUnitConverter = new UnitConverter<GarveZa.Library.Units.Number>()
            {
                SelectedUnit = new UnitSettings<GarveZa.Library.Units.Number>
                {
                    DefaultUnit = (GarveZa.Library.Units.Number)1,
                    MaximumNumbersOfDecimals = 2,
                    MinimumSignificantFigures = 10
                }
            };
            return defaultUnitConverter;
        }
    }
}
