/*
 * Builds a LaTeX utilization string of the form "value \leq 1", prefixed with a green or red tag.
 * The value and the limit 1 both go through the same unit converter and are rounded to its decimal
 * count before they are compared, so the color matches the digits shown. A null converter is
 * replaced by a plain number converter with two decimals.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.Helpers
{
    public class DisplayStringHelpers
    {
        public string GetUtilizationString(double Utilization, IUnitConverter<Number> unitConverter)
        {
            if (unitConverter == null)
            {
                unitConverter = GetDefaultUnitConverter();
            }

            // With two decimals, a utilization of 1.004 rounds to 1.00, which equals the rounded
            // limit, so it shows green.
            var unitDefaultValue = unitConverter.GetValue(1);
            var roundedDefaultValue = Math.Round(unitDefaultValue, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);

            double roundedValue;

            if (double.IsNaN(Utilization))
            {
                // NaN fails the <= test in GetColorString, so a NaN utilization always shows red.
                roundedValue = double.NaN;
            }
            else
            {
                var value = unitConverter.GetValue(Utilization);
                roundedValue = Math.Round(value, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);
            }

            var color = GetColorString(roundedValue, roundedDefaultValue);

            var utilizationUnits = color + unitConverter.GetDisplayString(Utilization)
                + @"\leq " + unitConverter.GetDisplayString(1);

            return utilizationUnits;
        }

        public string GetColorString(double utilization, double maxUtilization)
        {
            string color;

            if (utilization <= maxUtilization)
            {
                color = "[green]";
            }
            else
            {
                color = "[red]";
            }

            return color;
        }

        private IUnitConverter<Number> GetDefaultUnitConverter()
        {
            var unitConverter = new UnitConverter<Number>()
            {
                SelectedUnit = new UnitSettings<Number>()
                {
                    DefaultUnit = (Number)1,
                    MaximumNumbersOfDecimals = 2,
                    MinimumSignificantFigures = 10
                }
            };

            return unitConverter;
        }
    }
}
