/*
 * Fills a TextBlock from text that marks subscripts with an underscore followed by braces.
 * GetAllTexts splits the text into plain and subscript pieces. SetTextWithSubscript turns plain
 * pieces into string inlines and subscripts into smaller runs on the subscript baseline, then
 * returns the text with the markers removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BelveZa.Concrete.DesktopUI.Library.Extensions
{
    public static class TextBlockExtensions
    {
        /// <summary>
        /// Blank input leaves the TextBlock untouched and returns an empty string. Otherwise Text
        /// and Inlines are cleared first so that old content does not remain beside the new
        /// inlines.
        /// </summary>
        public static string SetTextWithSubscript(this TextBlock textBlock, string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                textBlock.Text = string.Empty;
                textBlock.Inlines.Clear();
                var allTexts = GetAllTexts(text);
                var result = string.Join("", allTexts.Select(item => item.Text).ToList());

                foreach (var item in allTexts)
                {
                    if (!string.IsNullOrWhiteSpace(item.Text))
                    {                        
                        if (!item.IsSubscript)
                        {
                            textBlock.Inlines.Add(item.Text);
                        }
                        else if (item.IsSubscript)
                        {                            
                            // Subscript size is 75% of the block's font size, so 12 becomes 9.
                            textBlock.Inlines.Add(SubscriptRun(item.Text, textBlock.FontSize*0.75));
                        }
                    }
                }
                return result;
            }
            else return "";
        }


        private static Run SubscriptRun(string text, double font_size)
        {
            Run run = new(text);
            run.FontSize = font_size;
            run.BaselineAlignment = BaselineAlignment.Subscript;
            return run;
        }

        /// <summary>
        /// Example: "f_{ck}d" splits on the underscore into "f" and "{ck}d". The second piece
        /// splits on braces into "", "ck" and "d", which gives ck as a subscript, and the leftover
        /// "d" is parsed again as plain text. Without braces, "a_b" yields two plain pieces.
        /// Whitespace-only pieces are dropped.
        /// </summary>
        internal static List<(string Text, bool IsSubscript)> GetAllTexts(string inputText)
        {
            List<(string Text, bool IsSubscript)> output = new();
            if (!string.IsNullOrWhiteSpace(inputText))
            {
                var allTexts = inputText.Split("_");
                GetAllTexts(allTexts);
            }
            return output;


            void GetAllTexts(string[] allTexts1)
            {
                foreach (var item in allTexts1)
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        if (item.StartsWith('{'))
                        {
                            var splitted = item.Split(new char[] { '{', '}' }).ToList();
                            if (splitted.Count>= 2 && !string.IsNullOrWhiteSpace(splitted[1]))
                            {
                                output.Add((splitted[1], IsSubscript: true));
                            }                            
                            // Removing the empty leading piece and the subscript leaves only what
                            // followed the closing brace for the recursive pass.
                            if (splitted.Count > 2)
                            {
                                splitted.RemoveAt(1);
                                splitted.RemoveAt(0);
                                GetAllTexts(splitted.ToArray());
                            }
                        }
                        else
                        {
                            output.Add((item, IsSubscript: false));
                        }
                    }
                }
            }
        }
    }
}
