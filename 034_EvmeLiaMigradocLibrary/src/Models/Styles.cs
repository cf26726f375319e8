/*
 * Implements IStyles for the default look. SetStyles gives the built-in Normal and Heading1 to
 * Heading4 styles their font, size, colour and spacing. The estimate methods replay the same
 * setters on a detached throwaway Style and read its font size and spacing back. That way the
 * estimates follow any change made to a setter. Heading4 has no estimate methods.
 */
using System;
using MigraDocCore.DocumentObjectModel;

namespace EvmeLia.Migradoc.Library.Models
{
    public class Styles : IStyles
    {
        public void SetStyles(Document document)
        {
            Style normalStyle = document.Styles["Normal"];
            Style heading1Style = document.Styles["Heading1"];
            Style heading2Style = document.Styles["Heading2"];
            Style heading3Style = document.Styles["Heading3"];
            // These names are looked up among the styles the Document already contains.
            Style heading4Style = document.Styles["Heading4"];

            SetNormalStyle(normalStyle);
            SetHeading1Style(heading1Style);
            SetHeading2Style(heading2Style);
            SetHeading3Style(heading3Style);
            SetHeading4Style(heading4Style);
        }

        private void SetNormalStyle(Style style)
        {
            style.Font.Name = "Calibri";
            style.Font.Size = 10;
        }
        private void SetHeading1Style(Style style)
        {
            style.Font.Name = "Calibri Light";
            style.Font.Size = 28;
            style.Font.Color = Colors.DarkBlue;
            style.ParagraphFormat.PageBreakBefore = false;
            style.ParagraphFormat.SpaceBefore = 6;
            style.ParagraphFormat.SpaceAfter = 6;
        }
        private void SetHeading2Style(Style style)
        {
            style.Font.Name = "Calibri Light";
            style.Font.Size = 16;
            style.Font.Color = Colors.DarkBlue;
            style.ParagraphFormat.PageBreakBefore = false;
            style.ParagraphFormat.SpaceBefore = 3;
            style.ParagraphFormat.SpaceAfter = 3;
        }
        private void SetHeading3Style(Style style)
        {
            style.Font.Name = "Calibri Light";
            style.Font.Size = 12;
            style.Font.Color = Colors.DarkBlue;
            style.ParagraphFormat.PageBreakBefore = false;
            style.ParagraphFormat.SpaceBefore = 3;
            style.ParagraphFormat.SpaceAfter = 0;
        }
        private void SetHeading4Style(Style style)
        {
            style.Font.Name = "Calibri";
            style.Font.Size = 10;
            style.Font.Color = Colors.Black;
            style.ParagraphFormat.PageBreakBefore = false;
            style.ParagraphFormat.SpaceBefore = 2;
            // SpaceAfter is not set here, so Heading4 keeps whatever value it inherits.
            style.Font.Bold = true;

        }

        public double GetNormalStyleLineHeight()
        {
            return getStyleLineHeight(SetNormalStyle);
        }
        public double GetHeading1StyleLineHeight()
        {
            return getStyleLineHeight(SetHeading1Style);
        }
        public double GetHeading2StyleLineHeight()
        {
            return getStyleLineHeight(SetHeading2Style);
        }
        public double GetHeading3StyleLineHeight()
        {
            return getStyleLineHeight(SetHeading3Style);
        }

        public double GetNormalStyleLetterWidth()
        {
            return getStyleLetterWidth(SetNormalStyle);
        }
        public double GetHeading1StyleLetterWidth()
        {
            return getStyleLetterWidth(SetHeading1Style);
        }
        public double GetHeading2StyleLetterWidth()
        {
            return getStyleLetterWidth(SetHeading2Style);
        }
        public double GetHeading3StyleLetterWidth()
        {
            return getStyleLetterWidth(SetHeading3Style);
        }

        private double getStyleLineHeight(Action<Style> setStyleAction)
        {
            // The style is never added to the document. Values the setter leaves unset are read
            // from this detached style. Example: Heading1 gives 28 × 1.22 + 6 + 6 = 46.16 pt, and
            // Heading3 gives 12 × 1.22 + 3 + 0 = 17.64 pt.
            var style = new Style("test", "test");
            setStyleAction.Invoke(style);
            return ((style.Font.Size.Point) * 1.22) + style.ParagraphFormat.SpaceBefore.Point + style.ParagraphFormat.SpaceAfter.Point;
        }

        private double getStyleLetterWidth(Action<Style> setStyleAction)
        {
            var style = new Style("test", "test");
            setStyleAction.Invoke(style);
            // One letter is taken as half the font size: 5 pt for Normal and 14 pt for Heading1.
            return style.Font.Size.Point * 0.5;
        }
        
        public int GetEstimatedNumberOfLines(double textblockWidthInPoints, string text, Func<double> getStyleWidthLetterFunc)
        {
            var letterWidthInPoints = getStyleWidthLetterFunc.Invoke();

            // Example: a 170 pt block with 5 pt letters fits 34 letters per line, so 100
            // characters give ceil(2.94) = 3 lines, and empty text gives 0. A zero width makes the
            // quotient infinite or NaN, and Convert.ToInt32 then throws OverflowException.
            var numberOfLines = Convert.ToInt32(Math.Ceiling(text.Length / (textblockWidthInPoints / letterWidthInPoints)));

            return numberOfLines;
        }

        public int GetEstimatedNumberOfLinesFromCm(double textblockWidthIncm, string text, Func<double> getStyleWidthLetterFunc)
        {
            // 28.3464 is points per centimetre (72 / 2.54), so 6 cm is about 170.08 pt.
            var textblockWidthInPoints = textblockWidthIncm*28.3464;

            return GetEstimatedNumberOfLines(textblockWidthInPoints, text, getStyleWidthLetterFunc);

        }
    }
}
