/*
 * Renders text with simple subscript markup into a TextBlock. An underscore followed by a braced
 * group marks that group as subscript. GetAllTexts splits the input into (text, isSubscript)
 * pieces, and SetTextWithSubscript turns each piece into a plain inline or a smaller subscript
 * Run.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Collections.Generic;

namespace BelveZa.Timber.DesktopUI.Library.Extensions
{
    public static class TextBlockExtensions
    {
        public static string SetTextWithSubscript(this TextBlock textBlock, string text)
        {
            // Empty or whitespace-only input returns "" and leaves the TextBlock's existing
            // content untouched.
            if (!string.IsNullOrWhiteSpace(text))
            {
                textBlock.Text = string.Empty;
                textBlock.Inlines.Clear();
                List<(string text, bool b)> allTexts = GetAllTexts(text);
                // The returned text is the input with the markup removed. For "m_{crit}= 31.72
                // kNm" it is "mcrit= 31.72 kNm".
                var fullText = string.Join("", allTexts.Select(item=>item.Item1).ToList());
                foreach (var TaggedText in allTexts)
                {
                    if (!string.IsNullOrWhiteSpace(TaggedText.text))
                    {
                        if (!TaggedText.b)
                        {
                            textBlock.Inlines.Add(TaggedText.text);
                        }
                        else if (TaggedText.b)
                        {
                            // A subscript is drawn at 75% of the TextBlock's font size.
                            textBlock.Inlines.Add(SubscriptRun(TaggedText.text, textBlock.FontSize * 0.75));
                        }
                    }
                }
                return fullText;
            }
            else
                return "";
        }
        static Run SubscriptRun(string text, double font_size)
        {
            var run = new Run(text);
            run.FontSize = font_size;
            run.BaselineAlignment = BaselineAlignment.Subscript;
            return run;
        }
        internal static List<(string text, bool b)> GetAllTexts(string inputText)
        {
            var output = new List<(string text, bool b)>();
            if (!string.IsNullOrWhiteSpace(inputText))
            {
                // For "a_b" with no braces, the underscore is dropped and "b" stays plain, giving
                // "ab".
                var allTexts1 = inputText.Split("_");
                Fill(allTexts1, output);
            }
            return output;
        }

        /// <summary>
        /// m_{crit}= 31.72 kNm
        /// </summary>
        /// <param name="allTexts1"></param>
        /// <param name="output"></param>
        private static void Fill(string[] allTexts1, List<(string text, bool b)> output)
        {
            foreach (var text in allTexts1)
            {
                // Whitespace-only pieces are skipped, so they appear neither in the inlines nor in
                // the returned text.
                if (!string.IsNullOrWhiteSpace(text))
                {
                    if (text.StartsWith('{'))
                    {
                        // "{crit}= 31.72 kNm" splits into ["", "crit", "= 31.72 kNm"]. The second
                        // item becomes subscript, the first two items are removed, and "= 31.72
                        // kNm" is added as plain text by the recursive call.
                        var res = text.Split(['{', '}']).ToList();
                        if (res.Count >= 2)
                        {
                            if (!string.IsNullOrWhiteSpace(res[1]))
                            {
                                output.Add((res[1], true));
                            }
                        }
                        if (res.Count > 2)
                        {
                            res.RemoveAt(1);
                            res.RemoveAt(0);
                            Fill(res.ToArray(), output);
                        }
                    }
                    else
                    {
                        output.Add((text, false));
                    }
                }
            }
        }
    }
}
