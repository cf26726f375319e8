/*
 * Parses typed lists of numbers and enumerates every way of picking one value from each of several
 * option lists. GetOptions turns a semicolon-separated string into distinct doubles.
 * GetCombinations walks a list of option lists like an odometer, advancing the last position
 * fastest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MiviZo.Steel.DesktopUI.Library.Extensions
{
    static class SectionOptimizeExtension
    {
        private static readonly Regex sWhitespace = new Regex(@"\s+");
        
        public static bool GetOptions(this string valueOptions, out List<double> output) 
        {
            output = new List<double>();
            // All whitespace is removed and commas become decimal points before the split, so "
            // 1,5; 2 ;1.5" gives 1.5, 2 and 1.5, and the distinct step keeps [1.5, 2]. An empty
            // string yields an empty list and true.
            var strings = sWhitespace.Replace(valueOptions.Trim(), "").Replace(',','.').Split(';', StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in strings)
            {
                if (double.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                {
                    output.Add(value);
                }
                else
                {
                    // On the first entry that does not parse, the result is false and output keeps
                    // only the values parsed before it, without removing duplicates.
                    return false;
                }
            }
            output = output.Distinct().ToList();
            return true;
        }

        public static IEnumerable<T[]> GetCombinations<T>(this IReadOnlyList<IReadOnlyList<T>> input)
        {
            var result = new T[input.Count];
            var indices = new int[result.Length];

            for (int i = 0; ;)
            {
                for (; i < result.Length; i++)
                {
                    indices[i] = 0;
                    result[i] = input[i][0];
                }

                // The same array instance is yielded every time and then overwritten, so callers
                // must copy it to keep a combination. For {{a,b},{x,y}} the yields are a x, a y, b
                // x, b y. An empty outer list yields one empty array.
                yield return result;

                do
                {
                    if (i == 0) yield break;
                    i--;
                }
                while (++indices[i] >= input[i].Count);

                result[i] = input[i][indices[i]];
                i++;
            }
        }
    }
}
