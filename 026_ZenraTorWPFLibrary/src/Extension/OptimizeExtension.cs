/*
 * Parses a semicolon-separated list of numbers into distinct doubles, ignoring all whitespace and
 * reading commas as decimal points.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenraTor.WPF.Library.Extension;

internal static class OptimizeExtension
{
    private static readonly Regex sWhitespace = new(@"\s+");

    public static bool GetOptions(this string valueOptions, out List<double> output) {
        output = new List<double>();
        // Example: " 1,5; 2 ;1.5" becomes "1.5;2;1.5", giving 1.5 and 2; empty input gives an
        // empty list and true, while any unparsable part returns false.
        foreach (var part in sWhitespace.Replace(valueOptions.Trim(), "").Replace(',', '.')
                                        .Split(';', StringSplitOptions.RemoveEmptyEntries)) {
            if (double.TryParse(part, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var result)) {
                output.Add(result);
            }
            else {
                return false;
            }
        }
        output= output.Distinct().ToList();
        return true;
    }
}
