/*
 * Defines a TextBlock that renders markup in which _{...} marks a subscript and ^{...} a
 * superscript. Its own Text dependency property hides TextBlock.Text, and each change reparses the
 * string and replaces the Inlines. The parser splits the string before every _ or ^. It turns each
 * braced group into a lowered or raised run at 75% of FontSize, and everything else into plain
 * runs. Runs copy FontSize at parse time, so a later font size change does not resize existing
 * runs.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BelveZa.Steel.DesktopUI.Library.UIAddons;

public class TextBlockWithSubscript:TextBlock
{
    public TextBlockWithSubscript()
    {

    }
    /// <summary>
    /// This property hides TextBlock.Text. Setting Text through a TextBlock reference sets the base
    /// property and skips the parser.
    /// </summary>
    public string Text
    {
        get { return (string)GetValue(SubscriptTextProperty); }
        set { SetValue(SubscriptTextProperty, value); }
    }

    /// <summary>
    /// Registered under the name Text on this type, defaulting to an empty string, with
    /// OnCurrentReadingChanged as the change callback.
    /// </summary>
    public static readonly DependencyProperty SubscriptTextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(TextBlockWithSubscript), new PropertyMetadata(string.Empty, OnCurrentReadingChanged));

    private static void OnCurrentReadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var w = d as TextBlockWithSubscript;
        w?.SetTextWithSubscript(w.Text);
    }

    private void SetTextWithSubscript(string text)
    {
        // A null or whitespace value returns early, so the previously built inlines stay on
        // screen.
        if (!string.IsNullOrWhiteSpace(text))
        {
            // The base Text is cleared first so its plain content does not appear alongside the
            // new runs.
            base.Text=string.Empty;
            Inlines.Clear();

            var allTexts = GetAllTexts(text);
            foreach(var item in allTexts)
            {
                Inlines.Add(item);
            }
        }
    }

    private List<Run> GetAllTexts(string inputText)
    {
        var res = new List<Run>();
        if (!string.IsNullOrWhiteSpace(inputText))
        {
            // The lookahead split keeps each marker at the start of its piece. For example,
            // "M_{Ed}/W^{2}" becomes "M", "_{Ed}/W" and "^{2}".
            string[] strs = Regex.Split(inputText, @"(?=[_^])");
            res = DivideStringInSubAndSuperstrings(strs);
        }

        return res;
    }

    private List<Run> DivideStringInSubAndSuperstrings(string[] allTexts)
    {
        var res = new List<Run>();
        foreach (string part in allTexts)
        {
            // Whitespace-only pieces are dropped. In "x_{b} ^{c}" the space after } becomes such a
            // piece, so it disappears.
            if (!string.IsNullOrWhiteSpace(part))
            {
                if (part.StartsWith("_{"))
                {
                    res.AddRange(DivideStringInSubstrings(part));
                }
                else if (part.StartsWith("^{"))
                {
                    res.AddRange(DivideStringInSuperstrings(part));
                }
                else
                {
                    // A _ or ^ not followed by { stays as literal text in a plain run.
                    res.Add(new Run(part) { FontSize = FontSize });
                }
            }
        }

        return res;
    }

    private List<Run> DivideStringInSubstrings(string text)
    {
        var temp = new List<Run>();
        if (!string.IsNullOrWhiteSpace(text))
        {
            // Splitting "_{Ed}/W" on the three separators gives "", "Ed" and "/W". Index 1 becomes
            // the subscript, and the rest is parsed again as separate pieces. With nested braces,
            // as in "_{a{b}}", only "a" is lowered and "b" becomes plain text.
            var parts = text.Split(["_{", "{", "}"], StringSplitOptions.None).ToList();
            if (parts.Count >= 2 && !string.IsNullOrWhiteSpace(parts[1]))
            {
                temp.Add(SubscriptRun(parts[1], FontSize * 0.75));
            }

            // After the first two entries are removed, each remaining piece is handled on its own,
            // so text after the closing brace is parsed for further markers.
            if (parts.Count > 2)
            {
                parts.RemoveAt(1);
                parts.RemoveAt(0);
                temp.AddRange(DivideStringInSubAndSuperstrings(parts.ToArray()));
            }
        }

        return temp;
    }

    private List<Run> DivideStringInSuperstrings(string text)
    {

        var temp = new List<Run>();
        if (!string.IsNullOrWhiteSpace(text))
        {
            // This method mirrors the subscript parsing, splitting on ^{ and raising the group
            // instead.
            var parts = text.Split(["^{", "{", "}"], StringSplitOptions.None).ToList();
            if (parts.Count >= 2 && !string.IsNullOrWhiteSpace(parts[1]))
            {
                temp.Add(SuperscriptRun(parts[1], FontSize * 0.75));
            }

            if (parts.Count > 2)
            {
                parts.RemoveAt(1);
                parts.RemoveAt(0);
                temp.AddRange(DivideStringInSubAndSuperstrings(parts.ToArray()));
            }
        }

        return temp;
    }

    /// <summary>
    /// Both run builders take the size explicitly; callers pass 75% of FontSize.
    /// </summary>
    private static Run SubscriptRun(string text, double font_size)
    {
        var res = new Run(text)
        {
            FontSize = font_size,
            BaselineAlignment = BaselineAlignment.Subscript
        };
        return res;
    }
    private static Run SuperscriptRun(string text, double font_size)
    {
        var res = new Run(text)
        {
            FontSize = font_size,
            BaselineAlignment = BaselineAlignment.Superscript
        };
        return res;
    }
}
