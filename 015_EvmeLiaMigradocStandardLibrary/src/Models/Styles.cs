/*
 * Sets fonts and spacing for the Normal and Heading1–Heading4 styles and estimates text layout
 * from those same settings. SetStyles applies the private setters to the document's styles, while
 * the line-height, letter-width and font helpers apply them to a throwaway Style and read the
 * values back, so changing a setter changes both the document and the estimates. Line counts come
 * either from an average letter width or from measuring the text with a shared measure context.
 */
using System;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using PdfSharpCore.Drawing;

namespace EvmeLia.Migradoc.Standard.Library.Models
{
    public class Styles : IStyles
    {
        /// <summary>
        /// Created on first use by measureContext and then reused by every instance.
        /// </summary>
        private static XGraphics _measureContext;

        /// <summary>
        /// The static constructor registers code-page encodings once, before the first instance or
        /// static member is used.
        /// </summary>
        static Styles()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        public void SetStyles(Document document)
        {
            Style style = document.Styles["Normal"];
            Style heading1Style = document.Styles["Heading1"];
            Style heading2Style = document.Styles["Heading2"];
            Style heading3Style = document.Styles["Heading3"];
            Style heading4Style = document.Styles["Heading4"];

            SetNormalStyle(style);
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

        private double getStyleLineHeight(System.Action<Style> setStyleAction)
        {
            // A fresh standalone style is used so the result reflects only what the setter
            // applies, not the document's styles.
            Style style = new Style("test", "test");
            setStyleAction(style);
            // For Heading2 this gives 16 × 1.22 + 3 + 3 = 25.52 points.
            return (style.Font.Size.Point * 1.22) + (double)style.ParagraphFormat.SpaceBefore + (double)style.ParagraphFormat.SpaceAfter;
        }

        private double getStyleLetterWidth(System.Action<Style> setStyleAction)
        {
            Style style = new Style("test", "test");
            setStyleAction(style);
            // The average letter width is half the font size, so Normal at 10 pt gives 5 pt.
            return style.Font.Size.Point * 0.50;
        }


        private XFont getStyleXFont(System.Action<Style> setStyleAction)
        {
            Style style = new MigraDocCore.DocumentObjectModel.Style("test", "test");
            setStyleAction(style);
            // Only bold versus regular is carried over; the colour and spacing of the style play
            // no part in the font.
            var xfontstyle = style.Font.Bold ? XFontStyle.Bold : XFontStyle.Regular;

            return new XFont(style.Font.Name, style.Font.Size.Point, xfontstyle);
        }
        
        public XFont GetNormalStyleFont()
        {
            return getStyleXFont(SetNormalStyle);
        }

        public int GetEstimatedNumberOfLines(double textblockWidthInPoints, string text, Func<Double> getStyleWidthLetterFunc)
        {
            double avgLetterWidth = getStyleWidthLetterFunc();
            // Text length divided by letters per line, rounded up: 100 pt at 5 pt per letter fits
            // 20 letters, so 45 characters give 3 lines. Empty text gives 0 here, unlike the
            // font-based overload.
            return Convert.ToInt32(Math.Ceiling(text.Length / (textblockWidthInPoints / avgLetterWidth)));
        }

        public int GetEstimatedNumberOfLinesFromCm(double textblockWidthIncm, string text, Func<Double> getStyleWidthLetterFunc)
        {
            // 28.3464 follows from 72 points per inch divided by 2.54 cm per inch.
            double textblockWidthInPoints = textblockWidthIncm * 28.3464; //28.3464=cm2point
            return GetEstimatedNumberOfLines(textblockWidthInPoints, text, getStyleWidthLetterFunc);
        }

        public int GetEstimatedNumberOfLinesFromCm(double textblockWidthIncm, string text, Func<XFont> getStyleFontFunc)
        {
            double textblockWidthInPoints = textblockWidthIncm * 28.3464; //28.3464=cm2point
            // Overloads are chosen by the delegate's return type: passing GetNormalStyleFont
            // selects this one, and GetNormalStyleLetterWidth selects the letter-width one.
            return GetEstimatedNumberOfLines(textblockWidthInPoints, text, getStyleFontFunc);
        }

        public int GetEstimatedNumberOfLines(double textblockWidthInPoints, string text, Func<XFont> getStyleFontFunc)
        {
            // Null or empty text counts as one line, and so does a block no wider than the 7.5 pt
            // padding.
            if (string.IsNullOrEmpty(text))
                return 1;

            XFont xfont = getStyleFontFunc();

            // Soft hyphens are removed before measuring, so these invisible break hints add no
            // width.
            var textWithoutHyphens = text.Replace("\u00AD", ""); //removing soft-hyphens

            var textwidth = measureContext().MeasureString(textWithoutHyphens, xfont).Width;
            var textblockWidthMinusPadding = textblockWidthInPoints - 7.5; //seemed to be the average empirical padding

            if (textblockWidthMinusPadding <= 0)
                return 1;

            // Text measuring 250 pt in a 100 pt block has 92.5 pt usable, giving 2.7, which rounds
            // up to 3 lines; the result is never below 1.
            return Math.Max(1, Convert.ToInt32(Math.Ceiling(textwidth / textblockWidthMinusPadding)));
        }

        private static XGraphics measureContext()
        {
            return _measureContext ?? (_measureContext = XGraphics.CreateMeasureContext(
                       new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards));
        }
    }
}
