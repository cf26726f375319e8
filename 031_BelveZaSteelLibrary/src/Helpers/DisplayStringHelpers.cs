/*
 * Formats a utilization as a colored display string comparing it against the allowed value 1.
 * GetUtilizationString converts and rounds both the value and the limit with one unit converter,
 * and GetColorString picks the color tag from those rounded numbers. When the caller passes no
 * converter, a default one with two decimals is built.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.Helpers;

public static class DisplayStringHelpers
{
    public static string GetUtilizationString(this double Utilization, IUnitConverter<Number>? unitConverter)
    {
        if (unitConverter == null)
        {
            unitConverter = getDefaultUnitConverter();
        }
        // The limit and the value are rounded to the same number of decimals before they are
        // compared, so a value that rounds to the limit counts as within it. If the converter
        // leaves values unchanged, then at two decimals 1.004 becomes 1.00 and shows green, while
        // 1.006 becomes 1.01 and shows red.
        double roundedAllowed = unitConverter.GetValue(1);
        double roundedAllowedMaxDecimals = Math.Round(roundedAllowed, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);

        double roundedValue;
        if (double.IsNaN(Utilization))
        {
            roundedValue = double.NaN;
        }
        else
        {
            double UtilizationWithUnitConverter = unitConverter.GetValue(Utilization);
            roundedValue = Math.Round(UtilizationWithUnitConverter, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);
        }

        string colorString = GetColorString(roundedValue, roundedAllowedMaxDecimals);

        return colorString + unitConverter.GetDisplayString(Utilization) + "\\leq " + unitConverter.GetDisplayString(1);
    }

    public static string GetColorString(double utilization, double maxUtilization)
    {
        string colorString = "";

        // Any comparison with NaN is false, so a NaN utilization always gets the red tag.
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

    private static IUnitConverter<GarveZa.Library.Units.Number> getDefaultUnitConverter()
    {
        UnitConverter<Number> unitConverter = new UnitConverter<Number>()
        {
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 10
            }
        };
        return unitConverter;
    }
}
