/*
 * Builds a MigraDocCore paragraph from plain text in which "_{...}" marks subscript runs. Known
 * terms are first rewritten into that markup. The text is then split into (text, isSubscript)
 * runs, and each run is added as formatted text; plain runs that contain certain arrow or logic
 * symbols are set in a symbol font. The paragraph is built once in the constructor and then
 * exposed read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MigraDocCore.DocumentObjectModel;

namespace EvmeLia.Migradoc.Standard.Library.Models;

public class CustomParagraph
{
    /// <summary>
    /// Any of these characters in a plain run switches that run to the symbol font.
    /// </summary>
    private static readonly HashSet<char> _segoeRequiredChars =
    [
        '⇒',  // Right Double Arrow
        '⇥',  // Right Arrow to Bar
        '⇤',  // Left Arrow to Bar
        '⤓',  // Down Arrow to Bottom
        '⤒',  // Up Arrow to Bar
        '∧',  // Logical AND
    ];

    public Paragraph Paragraph { get; }

    public CustomParagraph(string paragraphText, string style = null)
    {
        Paragraph = new Paragraph();
        
        SetSubscriptText(paragraphText, style);
    }

    /// <summary>
    /// Routine for correct printing of subscript
    /// </summary>        
    private void SetSubscriptText(string paragraphText, string style)
    {
        paragraphText = ReplaceKnownSubscriptText(paragraphText);

        List<(string, bool)> m = GetAllTexts(paragraphText);

        foreach (var item in m)
        {
            if (string.IsNullOrWhiteSpace(item.Item1))
                continue;

            bool symbolsRequired = IsSymbolsRequired(item.Item1);

            // The whole run gets the symbol font, not just the symbol, and subscript runs never
            // get it.
            if (item.Item2 == false && symbolsRequired != false)
            {
                Paragraph.AddFormattedText(item.Item1, new Font("Segoe UI Symbol"));
            }
            else if (item.Item2 == false && symbolsRequired == false)
            {
                Paragraph.AddFormattedText(item.Item1);
            }
            else if (item.Item2 == true)
            {
                Paragraph.AddFormattedText(item.Item1).Subscript = true;
            }
        }

        if (style != null)
        {
            // The style is applied after the runs are added and only when one is given; null keeps
            // the paragraph's default.
            Paragraph.Style = style;
        }
    }

    /// <summary>
    /// Checks if input-text requires Special symbol font (e.g. Segoe UI Symbol) for correct printing.
    /// </summary>
    private bool IsSymbolsRequired(string text)
    {
        return text.Any(_segoeRequiredChars.Contains);
    }

    private string ReplaceKnownSubscriptText(string paragraphText)
    {
        var r = ReplaceChiLT(paragraphText);
        r = ReplaceMCr(r);

        return r;
    }

    private string ReplaceChiLT(string paragraphText)
    {
        // "χLT" becomes "χ_{LT}", which GetAllTexts then splits into a plain "χ" and a subscript
        // "LT".
        return paragraphText.Replace("χLT", "χ_{LT}");
    }

    private string ReplaceMCr(string paragraphText)
    {
        // The replacement is case-sensitive and matches inside longer words too, so "Mcrit"
        // becomes "M_{cr}it".
        return paragraphText.Replace("Mcr", "M_{cr}");
    }

    private List<(string, bool)> GetAllTexts(string inputText)
    {
        var output = new List<(string, bool)>();

        if (!string.IsNullOrWhiteSpace(inputText))
        {
            // Every underscore starts a new piece, even when no brace follows it; for example
            // "M_{cr} = 5" splits into "M" and "{cr} = 5".
            divideStringInSubstrings(inputText.Split("_"));
        }

        return output;

        void divideStringInSubstrings(string[] allTexts1)
        {
            foreach (var text in allTexts1)
            {
                if (string.IsNullOrWhiteSpace(text))
                    continue;

                if (text.StartsWith('{'))
                {
                    // "{cr} = 5" splits into "", "cr" and " = 5". Index 1 becomes the subscript
                    // run.
                    var allInnerTexts = text.Split('{', '}').ToList();

                    if (allInnerTexts.Count >= 2)
                    {
                        if (!string.IsNullOrWhiteSpace(allInnerTexts[1]))
                            output.Add((allInnerTexts[1], true));
                    }
                    if (allInnerTexts.Count > 2)
                    {
                        // The first two entries are removed, and the rest (already free of braces)
                        // goes back through this routine, so " = 5" is added as a plain run and
                        // whitespace-only pieces are dropped.
                        allInnerTexts.RemoveAt(1);
                        allInnerTexts.RemoveAt(0);

                        divideStringInSubstrings(allInnerTexts.ToArray());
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
