using System.Collections.Frozen;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions
{
    internal static class StringCombinerExtensions
    {
        /// <summary>
        /// Joins the texts with the delimiter placed only between items, e.g. ["a","b","c"] with ",
        /// " gives "a, b, c". An empty sequence gives an empty string, and a single item gives that
        /// item with no delimiter. Without a delimiter the items are joined with ", ".
        /// </summary>
        internal static string CombineStrings(this IEnumerable<string> texts, string delimiter = ", ")
        {
            string combinedText = "";
            // Enumerates the source once so that lazy sequences are not re-evaluated on each
            // index.
            List<string> textList = texts.ToList();
            for (int i = 0; i < textList.Count; i++)
            {
                if (i > 0)
                    combinedText += delimiter;
                combinedText += textList[i];
            }

            return combinedText;
        }
    }
}
