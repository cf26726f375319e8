/*
 * Turns LaTeX strings into PNG bytes or frozen WPF BitmapImages using WpfMath. Each string has its
 * infinity and NaN text replaced and its percent signs escaped, is wrapped in \mathrm, and may be
 * split at a [green] or [red] marker so the tail renders in colour. It is then rendered at the
 * given scale with the chosen font. The list overloads map the single-string versions in order,
 * and the image versions decode the PNG bytes. A null or empty string yields null rather than an
 * exception.
 */
using System.IO;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;
using WpfMath;

namespace BelveZa.Shared.WPF.Library
{
    public class EquationGenerator
    {
        /// <summary>
        /// The output keeps the input's order and length, so a null or empty string gives a null
        /// element instead of being skipped.
        /// </summary>
        public List<byte[]> GetEquations(List<string> equations, double Quality = 15, string textFont = "Segoe UI")
        {
            var eqList = new List<byte[]>();
            foreach (var equation in equations)
            {
                eqList.Add(GetEquations(equation, Quality, textFont));
            }
            return eqList;
        }

        /// <summary>
        /// Like the byte overload, a null or empty entry becomes a null image at the same position.
        /// </summary>
        public List<BitmapImage> GetEquationsAsImage(List<string> equations, double Quality = 15, string textFont = "Segoe UI")
        {
            var eqList = new List<BitmapImage>();
            foreach (var equation in equations)
            {
                eqList.Add(GetEquationsAsImage(equation, Quality, textFont));
            }
            return eqList;
        }

        /// <summary>
        /// Retrieve a string with the latex who describe a equation and return a byte array with png file converted.
        /// </summary>
        /// <param name="equation"></param>  
        /// <returns>byte[] png of the equation string latex</returns>  
        public byte[] GetEquations(string equation, double Quality = 15, string textFont = "Segoe UI")
        {
            if (equation != null && equation.Length > 0)
            {
                string latexString = equation.ToString();
                // The text replaced is whatever the current culture prints for positive infinity,
                // so the match depends on the thread culture.
                latexString = changeIninityCharToLatexString(latexString);
                // This runs after the infinity replacement and, like it, matches the culture's NaN
                // text.
                latexString = changeNaNCharToLatexString(latexString);
                // Runs last so every % left, including any from earlier replacements, reaches the
                // parser escaped as \% plus a space.
                latexString = setPercentageSign(latexString);
                TexFormulaParser parser = new TexFormulaParser();
                TexFormula formula = setTextColor(latexString, parser);
                // Quality is passed as the render scale, and the formula is placed at the origin.
                return formula.RenderToPng(Quality, 0, 0, textFont);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieve a string with the latex who describe a equation and return the png converted as an image.
        /// </summary>
        /// <param name="equation"></param>  
        /// <returns>BitmapImage of the equation string latex</returns>  
        public BitmapImage GetEquationsAsImage(string equation, double Quality = 15, string textFont = "Segoe UI")
        {
            byte[] eq = GetEquations(equation, Quality, textFont);
            return GetBitmapImage(eq);
        }

        /// <summary>
        /// Only the first marker counts, and [green] wins if both appear: for "x=1[green]ok", 7
        /// (the length of "[green]") gives a head "x=1" and a tail "ok". Each part is wrapped
        /// upright and parsed, and the tail is coloured and appended to the head. Any later marker
        /// stays inside the tail text.
        /// </summary>
        private TexFormula setTextColor(string latexString, TexFormulaParser parser)
        {
            TexFormula formula;
            if (latexString.Contains("[green]"))
            {
                int contentStartIndex = latexString.IndexOf("[green]") + 7;
                string equationString = latexString.Substring(0, contentStartIndex-7);
                string textInGreenString = latexString.Substring(contentStartIndex, latexString.Length-contentStartIndex);

                equationString = setMathNotCursive(equationString);
                textInGreenString = setMathNotCursive(textInGreenString);

                formula = parser.Parse(equationString);
                TexFormula greenFormula = parser.Parse(textInGreenString);
                greenFormula.SetForeground(new SolidColorBrush(Color.FromRgb(0,128,0)));
                formula.Add(greenFormula);
                return formula;
            }
            else if (latexString.Contains("[red]"))
            {
                // 5 is the length of "[red]"; the split matches the green branch, but the tail
                // colour is pure red.
                int contentStartIndex = latexString.IndexOf("[red]") + 5;
                string equationString = latexString.Substring(0, contentStartIndex - 5);
                string textInGreenString = latexString.Substring(contentStartIndex, latexString.Length - contentStartIndex);

                equationString = setMathNotCursive(equationString);
                textInGreenString = setMathNotCursive(textInGreenString);

                formula = parser.Parse(equationString);
                TexFormula greenFormula = parser.Parse(textInGreenString);
                greenFormula.SetForeground(new SolidColorBrush(Color.FromRgb(255, 0, 0)));
                formula.Add(greenFormula);
                return formula;
            }
            else
            {
                // With no marker, the whole string is parsed as one upright formula in the default
                // colour.
                string equationString = latexString;
                equationString = setMathNotCursive(equationString);
                formula = parser.Parse(equationString);
            }
            return formula;

        }

        private string changeIninityCharToLatexString(string latexString)
        {
            return latexString.Replace(double.PositiveInfinity.ToString(), @"\infty ");
        }

        private string changeNaNCharToLatexString(string latexString)
        {
            return latexString.Replace(double.NaN.ToString(), @"N/A");
        }

        private string setMathNotCursive(string latexString)
        {
            // The prefix makes letters render upright rather than in italic math style; it applies
            // to each segment separately.
            return @"\mathrm{" + latexString + "}";
        }

        private string setPercentageSign(string latexString)
        {
            return latexString.Replace("%", "\\% ");
        }

        /// <summary>
        /// Convert a byte array with png content to one image readable.
        /// </summary>
        /// <param name="ImageArray"></param> byte[] png
        /// <returns>png modified as BitmapImage</returns>  
        private BitmapImage GetBitmapImage(byte[] ImageArray)
        {
            // A null from GetEquations passes through here as a null image.
            if (ImageArray != null && ImageArray.Length > 0)
            {
                var bitMapImage = new BitmapImage();
                var ms = new MemoryStream(ImageArray);
                bitMapImage.BeginInit();
                bitMapImage.StreamSource = ms;
                bitMapImage.EndInit();
                // Freezing makes the image immutable, so other threads can use it.
                bitMapImage.Freeze();
                return bitMapImage;
            }
            else
            {
                return null;
            }
        }

    }
}
