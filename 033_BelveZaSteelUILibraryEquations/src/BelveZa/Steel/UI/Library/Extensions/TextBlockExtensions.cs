/*
 * Turns a string that marks subscripts as _{...} into WPF inline content. The input is first
 * parsed into ordered (text, subscript) pieces. Plain pieces are then added to the TextBlock as
 * ordinary inlines, and subscript pieces as smaller Runs lowered to the subscript baseline.
 * SetTextWithSubscript drives the work and relies on GetAllSubscriptTexts for parsing, while
 * GetAllTexts applies the same splitting rules. Parsing splits on underscores, then splits each
 * piece opening with '{' on braces, and feeds whatever follows the closing brace back through the
 * same loop as plain text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BelveZa.Steel.UI.Library.Extensions
{
    public static class TextBlockExtensions
    {
        /// <summary>
        /// Replaces the TextBlock content and returns the pieces joined without markers. For
        /// example, "N_{Ed} = 5" shows N with a subscript Ed followed by " = 5", and returns "NEd =
        /// 5". Null or blank input returns an empty string and leaves the TextBlock untouched.
        /// </summary>
        public static string SetTextWithSubscript(this TextBlock textBlock, string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Both the Text and any earlier inlines are cleared so the new pieces are not
                // appended to the previous content.
                textBlock.Text = string.Empty;
                textBlock.Inlines.Clear();
                var allSubscriptTexts = GetAllSubscriptTexts(text);
                var locationText = string.Join("", allSubscriptTexts.Select(item => item.text).ToList());
                foreach (var item in allSubscriptTexts)
                {
                    if (!string.IsNullOrWhiteSpace(item.text))
                    {
                        if (!item.subscript)
                        {
                            textBlock.Inlines.Add(item.text);
                        }
                        else if (item.subscript)
                        {
                            // Subscripts are drawn at three quarters of the block's font size, so
                            // a size of 12 becomes 9.
                            textBlock.Inlines.Add(SubscriptRun(item.text, textBlock.FontSize * 0.75));
                        }
                    }
                }
                return locationText;
            }
            return "";
        }

        private static Run SubscriptRun(string text, double font_size)
        {
            Run run = new Run(text);
            run.FontSize = font_size;
            run.BaselineAlignment = BaselineAlignment.Subscript;
            return run;
        }
        /// <summary>
        /// Uses the same parsing as GetAllSubscriptTexts. Whitespace-only pieces are dropped, and a
        /// piece that does not open with '{' is kept whole as plain text, braces included.
        /// </summary>
        internal static List<(string text, bool subscript)> GetAllTexts(string inputText)
        {
            var output = new List<(string text, bool subscript)>();
            if (!string.IsNullOrWhiteSpace(inputText))
            {
                divideStringInSubstrings(inputText.Split("_"));
            }
            return output;
            void divideStringInSubstrings(string[] allTexts1)
            {
                foreach (var item in allTexts1)
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        if (item.StartsWith('{'))
                        {
                            var subString = item.Split('{', '}').ToList();
                            if (subString.Count >= 2)
                            {
                                if (!string.IsNullOrWhiteSpace(subString[1]))
                                {
                                    output.Add(new(subString[1], true));
                                }
                            }
                            if (subString.Count > 2)
                            {
                                subString.RemoveAt(1);
                                subString.RemoveAt(0);
                                divideStringInSubstrings(subString.ToArray());
                            }
                        }
                        else
                        {
                            output.Add(new(item, false));
                        }
                    }
                }
            }
        }

        internal static List<(string text, bool subscript)> GetAllSubscriptTexts(string inputText)
        {
            var output = new List<(string text, bool subscript)>();
            if (!string.IsNullOrWhiteSpace(inputText))
            {
                divideStringInSubstrings(inputText.Split("_"));
            }
            return output;
            void divideStringInSubstrings(string[] allTexts1)
            {
                foreach (var item in allTexts1)
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        if (item.StartsWith('{'))
                        {
                            // For the piece "{Ed} = 5" the split gives ["", "Ed", " = 5"]. Index 1
                            // is the subscript, and everything after it is reparsed.
                            var subString = item.Split('{', '}').ToList();
                            if (subString.Count >= 2)
                            {
                                if (!string.IsNullOrWhiteSpace(subString[1]))
                                {
                                    output.Add(new(subString[1], true));
                                }
                            }
                            // Removing the leading empty piece and the subscript leaves the text
                            // that followed '}'. The recursive call appends that text after the
                            // subscript, which keeps the input order.
                            if (subString.Count > 2)
                            {
                                subString.RemoveAt(1);
                                subString.RemoveAt(0);
                                divideStringInSubstrings(subString.ToArray());
                            }
                        }
                        else
                        {
                            output.Add(new(item, false));
                        }
                    }
                }
            }
        }
    }
}
