/*
 * Fills a WPF TextBlock from a string that marks subscripts with an underscore and braces, and
 * returns the same text with that markup removed. SetTextWithSubscript clears the block and asks
 * GetAllSubscriptTexts to split the input into pieces flagged as plain or subscript. It then adds
 * each piece as an inline, with subscripts as smaller Runs lowered to the subscript baseline.
 * GetAllTexts has the same body and returns the same list.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BelveZa.Steel.DesktopUI.Library.Extensions;

public static class TextBlockExtensions
{
    /// <summary>
    /// Returns the joined text without markup. For example, for "A_{1}B" it returns "A1B" while the
    /// block shows A, a subscript 1, then B. For null, empty or whitespace input it returns "" and
    /// leaves the block untouched.
    /// </summary>
    public static string SetTextWithSubscript(this TextBlock textBlock, string text)
    {
        if (!string.IsNullOrWhiteSpace(text))
        {
            textBlock.Text = string.Empty;
            textBlock.Inlines.Clear();

            var allTexts = GetAllSubscriptTexts(text);
            string fallBackText = string.Join("", allTexts.Select(item => item.Text).ToList());


            foreach (var textValue in allTexts)
            {
                if (!string.IsNullOrWhiteSpace(textValue.Text))
                {
                    if (!textValue.Subscript)
                    {
                        textBlock.Inlines.Add(textValue.Text);
                    }
                    else if (textValue.Subscript)
                    {
                        // Subscripts are drawn at three quarters of the block's font size, so a
                        // FontSize of 12 gives 9.
                        textBlock.Inlines.Add(SubscriptRun(textValue.Text, textBlock.FontSize * 0.75));
                    }
                }
            }

            return fallBackText;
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

    [SuppressMessage("Major Code Smell", "S3776:Cognitive Complexity of methods should not be too high",
        Justification = "<Pending>")]
    [SuppressMessage("Major Bug", "S2583:Conditionally executed code should be reachable", Justification = "<Pending>")]
    internal static List<(string Text, bool Subscript)> GetAllTexts(string inputText)
    {
        var output = new List<(string text, bool subscript)>();

        if (!string.IsNullOrWhiteSpace(inputText))
        {
            var allTexts = inputText.Split("_");

            void ExtractTexts(string[] allTexts1)
            {
                foreach (var text in allTexts1)
                {
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        if (text.StartsWith('{'))
                        {
                            List<string> text2s = text.Split('{', '}').ToList();

                            if (text2s.Count >= 2)
                            {
                                if (!string.IsNullOrWhiteSpace(text2s[1]))
                                {
                                    output.Add((text2s[1], true));
                                }
                            }

                            if (text2s.Count > 2)
                            {
                                text2s.RemoveAt(1);
                                text2s.RemoveAt(0);
                                ExtractTexts(text2s.ToArray());
                            }
                        }
                        else
                        {
                            output.Add((text, false));
                        }
                    }
                }
            }

            ExtractTexts(allTexts);
        }

        return output;
    }

    internal static List<(string Text, bool Subscript)> GetAllSubscriptTexts(string inputText)
    {
        var output = new List<(string text, bool subscript)>();

        if (!string.IsNullOrWhiteSpace(inputText))
        {
            // Underscores are consumed by the split, and a brace opens a subscript only at the
            // start of a piece. So "x{1}" with no underscore stays plain text, braces included.
            var allTexts = inputText.Split("_");

            void ExtractTexts(string[] allTexts1)
            {
                foreach (var text in allTexts1)
                {
                    // Whitespace-only pieces are dropped, so "A_ _B" yields just A and B.
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        if (text.StartsWith('{'))
                        {
                            // Splitting "{1}B" on both braces gives ["", "1", "B"]. Index 1 is the
                            // subscript, and whatever follows is parsed again after the first two
                            // entries are removed, so B comes out as plain text. "{1" gives ["",
                            // "1"] and still yields a subscript, while "{}" adds nothing.
                            List<string> text2s = text.Split('{', '}').ToList();

                            if (text2s.Count >= 2)
                            {
                                if (!string.IsNullOrWhiteSpace(text2s[1]))
                                {
                                    output.Add((text2s[1], true));
                                }
                            }

                            if (text2s.Count > 2)
                            {
                                text2s.RemoveAt(1);
                                text2s.RemoveAt(0);
                                ExtractTexts(text2s.ToArray());
                            }
                        }
                        else
                        {
                            output.Add((text, false));
                        }
                    }
                }
            }

            ExtractTexts(allTexts);
        }

        return output;
    }
}
