/*
 * Joins a sequence of strings, placing the delimiter only between items.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension
{
    internal static class StringCombinerExtensions
    {
        /// <summary>
        /// The sequence is enumerated once into a list, and empty input returns "". For example,
        /// ["a","b","c"] with ", " gives "a, b, c".
        /// </summary>
        internal static string CombineStrings(this IEnumerable<string> texts, string delimiter)
        {
            string combinedText = "";
            List<string> textList = texts.ToList();

            for (int index = 0; index < textList.Count; index++)
            {
                if (index > 0)
                {
                    combinedText += delimiter;
                }

                combinedText += textList[index];
            }

            return combinedText;
        }
    }
}
