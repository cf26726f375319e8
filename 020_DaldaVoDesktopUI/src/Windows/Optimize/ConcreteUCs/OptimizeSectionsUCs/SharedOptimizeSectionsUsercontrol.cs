/*
 * Base control and parsing helpers shared by the section-optimization controls. Subclasses raise
 * PropertyChangedEvent through PropertyChanged or the two text-change handlers. Those handlers put
 * back the previous text when new text is not a semicolon-separated list of numbers, so only valid
 * text raises the event. GetDefaultInput writes such a list from numbers and GetOptions reads it
 * back. GetCombinationsCount multiplies the sizes of the non-empty option lists.
 */
using DaldaVo.DesktopUI.Services;
using ZenraTor.WPF.Library.UserControls;
using ZenraTor.WPF.Library.UserControls.Optimize;
using System.Text.RegularExpressions;

namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.OptimizeSectionsUCs
{
    public class SharedOptimizeSectionsUsercontrol : System.Windows.Controls.UserControl
    {
        public SharedOptimizeSectionsUsercontrol()
        {
        }

        public event EventHandler<EventArgs>? PropertyChangedEvent;

        /// <summary>
        /// Writes distinct sorted values as display strings joined by "; ". An empty list leaves
        /// nothing for Remove to cut, so Remove throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetDefaultInput(List<double> defaultValues)
        {
            string val = string.Empty;
            foreach (var item in defaultValues.Distinct().Order())
            {
                val += UnitService.GeometryConverter.GetDisplayString(item, false, null, true, null) + "; ";
            }

            val = val.Remove(val.Length - 2);
            // Commas are removed because GetOptions reads a comma as a decimal point.
            val = val.Replace(",", null);
            return val;
        }
        
        internal string GetDefaultSlopeInput(List<double> defaultValues)
        {
            string val = string.Empty;
            foreach (var item in defaultValues.Distinct().Order())
            {
                val += UnitService.SlopeConverter.GetDisplayString(item, false, null, true, null) + "; ";
            }

            val = val.Remove(val.Length - 2);
            val = val.Replace(",", null);
            return val;
        }

        internal void OptionalStepInputUC_ValueTextChanged(object? sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (sender is OptionalStepInputUC input)
            {
                if (ValidateText(input.ValueText))
                {
                    PropertyChangedEvent?.Invoke(this, new EventArgs());
                }
                else
                {
                    // Detaching the handler while the old text is restored stops the restore from
                    // running this handler again.
                    input.ValueTextChanged -= OptionalStepInputUC_ValueTextChanged;
                    input.ValueText = (string)e.OldValue;
                    input.ValueTextChanged += OptionalStepInputUC_ValueTextChanged;
                }
            }
        }

        internal void TextBoxWithUnit_ValueTextChanged(object? sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (sender is TextBoxWithUnit input)
            {
                if (ValidateText(input.ValueText))
                {
                    PropertyChangedEvent?.Invoke(this, new EventArgs());
                }
                else
                {
                    input.ValueTextChanged -= TextBoxWithUnit_ValueTextChanged;
                    input.ValueText = (string)e.OldValue;
                    input.ValueTextChanged += TextBoxWithUnit_ValueTextChanged;
                }
            }
        }

        internal void PropertyChanged()
        {
            PropertyChangedEvent?.Invoke(this, new EventArgs());
        }

        internal static bool ValidateText(string? input)
        {
            // Valid only when the text is not blank and every piece parses; blank text is rejected
            // here because GetOptions accepts it as an empty list.
            return !(string.IsNullOrWhiteSpace(input) || !input.GetOptions(out _));
        }
    }

    internal static class SectionOptimizeExtension
    {
        private static readonly Regex sWhitespace = new(@"\s+");

        public static bool GetOptions(this string valueOptions, out List<double> output)
        {
            output = new List<double>();

            // All whitespace is stripped and commas become dots; "1,5; 2" parses as 1.5 and 2, in
            // the invariant culture whatever the current one.
            string input = sWhitespace.Replace(valueOptions.Trim(), "").Replace(',', '.');
            // Empty pieces are skipped, so a trailing ";" or ";;" is accepted.
            string[] values = input.Split(';', StringSplitOptions.RemoveEmptyEntries);
            foreach (string value in values)
            {
                if (double.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, out double result))
                {
                    output.Add(result);
                }
                else
                {
                    return false;
                }
            }

            // Repeats are removed and the first occurrence of each keeps its place.
            output = output.Distinct().ToList();
            return true;
        }

        public static long GetCombinationsCount(this IReadOnlyList<IReadOnlyList<object>> input)
        {
            long totalCombinations = 0;
            // Empty lists are skipped rather than zeroing the product; counts 2, 0 and 3 give 6,
            // and no non-empty list gives 0.
            var invalidOptions = input.Where(item => item.Any());
            if (invalidOptions.Any())
            {
                totalCombinations = invalidOptions.First().Count;
                foreach (var item in invalidOptions.Skip(1))
                {
                    totalCombinations *= item.Count;
                }
            }
            return totalCombinations;
        }
    }
}
