/*
 * Renders a string into a WPF TextBlock, treating parts written as `_{...}` as subscript.
 * GetAllTexts splits the input on underscores. TraverseAllTexts tags each piece as plain or
 * subscript, recursing on whatever follows a closing brace. SetTextWithSubscript then replaces the
 * TextBlock's content with plain inlines and smaller subscript Runs, in input order, and returns
 * the pieces joined into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DaldaVo.Graphics.Library.Extensions;

public static class TextBlockExtensions
{
    public static string SetTextWithSubscript(this TextBlock textBlock, string text)
    {
        // On null or blank input the TextBlock keeps its old content and "" is returned.
        if (string.IsNullOrWhiteSpace(text))
        {
            return "";
        }

        // Both Text and Inlines are cleared so that content from an earlier call does not remain
        // next to the new inlines.
        textBlock.Text = string.Empty;
        textBlock.Inlines.Clear();

        var allTexts = GetAllTexts(text).ToList();

        // The returned string has the underscores and braces removed; for example, "K_{1}x" yields
        // "K1x".
        var combinedTextForTest = string.Join("", allTexts.Select(item => item.Item1).ToList());

        foreach (var item in allTexts)
        {
            // Pieces made only of whitespace are dropped, so a lone space between parts does not
            // appear in the output.
            if (string.IsNullOrWhiteSpace(item.Item1))
            {
                continue;
            }

            if (!item.Item2)
            {
                textBlock.Inlines.Add(item.Item1);
            }
            else if (item.Item2)
            {
                // The subscript is drawn at three quarters of the block's font size; for example,
                // 16 becomes 12.
                textBlock.Inlines.Add(SubscriptRun(item.Item1, textBlock.FontSize * 0.75));
            }
        }
        return combinedTextForTest;
    }

    private static Run SubscriptRun(string text, double font_size)
    {
        return new Run(text)
        {
            FontSize = font_size,
            BaselineAlignment = BaselineAlignment.Subscript
        };
    }

    private static List<(string, bool)> GetAllTexts(string inputText)
    {
        var output = new List<(string, bool)>();

        if (string.IsNullOrWhiteSpace(inputText))
        {
            return output;
        }


        // Splitting on underscores puts each subscript at the start of a piece; for example,
        // "K_{1}x" gives ["K", "{1}x"].
        var allTexts = inputText.Split("_");

        TraverseAllTexts(allTexts, ref output);

        return output;
    }

    private static void TraverseAllTexts(
        string[] allTexts1,
        ref List<(string, bool)> output)
    {
        foreach (var text in allTexts1)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                continue;
            }

            // Only a piece that starts with a brace is a subscript. A brace later in a piece is
            // kept as literal plain text by the final Add.
            if (text.StartsWith('{'))
            {
                // Splitting "{1}x" on both braces gives ["", "1", "x"], so element 1 is the
                // subscript text.
                var splitedText = text.Split(new char[] { '{', '}' }).ToList();

                if (splitedText.Count >= 2 && !string.IsNullOrWhiteSpace(splitedText[1]))
                {
                    output.Add((splitedText[1], true));
                }

                // Removing the first two elements leaves the text after the closing brace, ["x"],
                // which the recursive call adds as plain text. For "{1}" the remainder is [""],
                // which is skipped.
                if (splitedText.Count > 2)
                {
                    splitedText.RemoveAt(1);
                    splitedText.RemoveAt(0);
                    TraverseAllTexts(splitedText.ToArray(), ref output);
                }
                continue;
            }

            output.Add((text, false));
        }
    }
}
