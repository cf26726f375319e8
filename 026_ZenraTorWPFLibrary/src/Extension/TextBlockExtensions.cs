using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZenraTor.WPF.Library.Extension;

internal static class TextBlockExtensions
{
    /// <summary>
    /// Replaces the content with runs where "_{...}" marks a subscript and returns the plain text
    /// without markers, e.g. "f_{ck}" shows "f" with a subscript "ck" and returns "fck". Null or
    /// whitespace input leaves the TextBlock unchanged and returns "".
    /// </summary>
    internal static string SetTextWithSubscript(this TextBlock textBlock, string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return "";
        }

        textBlock.Text = string.Empty;
        textBlock.Inlines.Clear();
        var allTexts = GetAllTexts(text);
        foreach (var (part, isSubscript) in allTexts)
        {
            if (!isSubscript)
            {
                textBlock.Inlines.Add(part);
            }
            else
            {
                // Subscripts use 75% of the block's font size.
                textBlock.Inlines.Add(new Run(part) { FontSize = textBlock.FontSize * 0.75, BaselineAlignment = BaselineAlignment.Subscript });
            }
        }
        return string.Join("", allTexts.Select(item => item.Text));
    }

    /// <summary>
    /// Splits on "_"; a segment starting with "{" gives its braced part as a subscript and the text
    /// after "}" as plain text, so "a_{b}c" gives ("a", plain), ("b", subscript), ("c", plain).
    /// Empty or whitespace segments are skipped.
    /// </summary>
    private static List<(string Text, bool IsSubscript)> GetAllTexts(string inputText)
    {
        var output = new List<(string Text, bool IsSubscript)>();
        foreach (var item in inputText.Split('_'))
        {
            if (string.IsNullOrWhiteSpace(item))
            {
                continue;
            }

            if (item.StartsWith('{') && item.IndexOf('}') is var end && end > 0)
            {
                var subscript = item.Substring(1, end - 1);
                if (!string.IsNullOrWhiteSpace(subscript))
                {
                    output.Add((subscript, true));
                }

                var rest = item.Substring(end + 1);
                if (!string.IsNullOrWhiteSpace(rest))
                {
                    output.Add((rest, false));
                }
            }
            else
            {
                output.Add((item, false));
            }
        }
        return output;
    }
}
