/*
 * Declares how a MigraDoc Document gets its styles, and how each style's line height and letter
 * width are reported.
 */
using System;
using MigraDocCore.DocumentObjectModel;

namespace EvmeLia.Migradoc.Standard.Library.Models;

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

    /// <summary>
    /// The delegate can be a method group such as GetNormalStyleLetterWidth; the overload below
    /// takes the block width in centimetres rather than points.
    /// </summary>
    int GetEstimatedNumberOfLines(double textblockWidthInPoints,
        string text, Func<double> getStyleWidthLetterFunc);
    int GetEstimatedNumberOfLinesFromCm(double textblockWidthIncm, string text,
        Func<double> getStyleWidthLetterFunc);
}
