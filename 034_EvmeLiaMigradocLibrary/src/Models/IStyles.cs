/*
 * Defines the style contract that DocumentFactory applies to a new document. It also provides
 * rough layout estimates: line height and letter width per style, and line counts for a text block
 * given in points or centimetres, with a letter-width function such as GetNormalStyleLetterWidth
 * passed in.
 */
using System;
using MigraDocCore.DocumentObjectModel;

namespace EvmeLia.Migradoc.Library.Models
{
    public interface IStyles
    {
        void SetStyles(Document document);
        double GetNormalStyleLineHeight();
        double GetHeading1StyleLineHeight();
        double GetHeading2StyleLineHeight();
        double GetHeading3StyleLineHeight();
        double GetNormalStyleLetterWidth();
        double GetHeading1StyleLetterWidth();
        double GetHeading2StyleLetterWidth();
        double GetHeading3StyleLetterWidth();
        int GetEstimatedNumberOfLines(double textblockWidthInPoints, string text, Func<double> getStyleWidthLetterFunc);
        int GetEstimatedNumberOfLinesFromCm(double textblockWidthIncm, string text, Func<double> getStyleWidthLetterFunc);
    }
}
