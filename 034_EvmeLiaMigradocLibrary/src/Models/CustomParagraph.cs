/*
 * Turns text with "_{...}" markers into a Paragraph in which the marked parts are subscript. The
 * steps run in a fixed order. First, every "χLT" and "Mcr" is rewritten into that markup. Next,
 * GetAllTexts splits the text into (text, subscript) pieces. Then each non-blank piece is
 * appended, normal pieces in the Segoe UI Symbol font and subscript pieces with the paragraph's
 * own font. The optional style is applied last.
 */
using MigraDocCore.DocumentObjectModel;

namespace EvmeLia.Migradoc.Library.Models
{
    public class CustomParagraph
    {
        public Paragraph Paragraph { get; }
        
        public CustomParagraph(string paragraphText, string? style = null)
        {
            Paragraph = new Paragraph();
            SetSubscriptText(paragraphText, style);
        }

        private void SetSubscriptText(string paragraphText, string? style)
        {
            paragraphText = ReplaceKnownSubscriptText(paragraphText);

            var allTexts = GetAllTexts(paragraphText);
            var checkText = string.Join("", allTexts.Select(item => item.text).ToList());

            foreach (var item in allTexts)
            {
                // Pieces that are only whitespace are dropped. For example, the single space
                // between "_{a} _{b}" disappears.
                if (!string.IsNullOrWhiteSpace(item.text))
                {
                    if (!item.subscript)
                    {
                        // Only normal pieces get the explicit font; subscript pieces keep the font
                        // of the paragraph style.
                        Paragraph.AddFormattedText(item.text, new Font("Segoe UI Symbol"));
                    }
                    else if (item.subscript)
                    {
                        Paragraph.AddFormattedText(item.text).Subscript = true;
                    }
                }
            }

            if (style != null)
            {
                Paragraph.Style = style;
            }
        }

        private string ReplaceKnownSubscriptText(string paragraphText)
        {
            var output = ReplaceChiLT(paragraphText);
            output = ReplaceMCr(output);

            return output;
        }

        private string ReplaceChiLT(string paragraphText)
        {
            // Every occurrence is rewritten, including one inside a longer word.
            return paragraphText.Replace("χLT", "χ_{LT}");
        }

        private string ReplaceMCr(string paragraphText)
        {
            return paragraphText.Replace("Mcr", "M_{cr}");
        }

        /// <summary>
        /// Example: "M_{cr} = 5" splits on "_" into "M" and "{cr} = 5". "M" becomes normal text.
        /// The brace piece splits into "", "cr" and " = 5": "cr" is added as subscript, and the
        /// recursion adds " = 5" as normal text. An underscore without a brace, as in "a_b", just
        /// disappears, leaving normal "a" and "b".
        /// </summary>
        private List<(string text, bool subscript)> GetAllTexts(string inputText)
        {
            var output = new List<(string text, bool subscript)>();

            if (!string.IsNullOrWhiteSpace(inputText))
            {
                DivideStringInSubstrings(inputText.Split("_"));
            }

            return output;

            void DivideStringInSubstrings(string[] allTexts1)
            {
                foreach (var item in allTexts1)
                {
                    //divide substring into characters which will be set as subscript

                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        if (item.StartsWith('{'))
                        {
                            var subscriptText = item.Split(new char[] { '{', '}' }).ToList();

                            if (subscriptText.Count >= 2 && !string.IsNullOrWhiteSpace(subscriptText[1]))
                            {
                                output.Add((subscriptText[1], true));
                            }

                            // Only the parts after the first closing brace are processed again.
                            // Any further braces are dropped and their contents treated as normal
                            // text, so "{x}y}z" yields subscript "x", then normal "y" and "z".
                            if (subscriptText.Count > 2)
                            {
                                subscriptText.RemoveAt(1);
                                subscriptText.RemoveAt(0);
                                DivideStringInSubstrings(subscriptText.ToArray());
                            }
                        }
                        else
                        {
                            output.Add((item, false));
                        }
                    }
                }
            }
        }
    }
}
