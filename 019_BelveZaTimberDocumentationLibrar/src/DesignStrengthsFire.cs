/*
 * Renders the design strengths of a set of timber calculations into the document's last section as
 * a heading followed by a two-column table of equation images. SetDesignStrength first narrows the
 * calculations with GetRelevantDesignStrengths. It turns each relevant one into an image of its
 * LaTeX string, formatted with the shared stress converter. It then lays the images out two per
 * row, and GetEquationImageOrNull pads the last row with null when the count is odd. When the
 * filter yields null or nothing, the document is left untouched.
 */
using MigraDocCore.DocumentObjectModel;
using BelveZa.Library.Models;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.Models;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using System.Collections.Generic;

namespace BelveZa.Timber.Documentation.Library;
internal static class DesignStrengthsFire
{
    private static readonly UnitService _unitService = UnitService.GetInstance();

    internal static void SetDesignStrength(IEnumerable<ITimberCalculation> calculations, Document document, double defualtColumnWidth)
    {
        var designStrengthsCalcs = calculations.GetRelevantDesignStrengths();

        if (designStrengthsCalcs != null && designStrengthsCalcs.Any())
        {
            // The given width is split evenly, so the default 12 gives two columns of 6 each.
            double[] columnWidths = new double[2] { defualtColumnWidth / 2, defualtColumnWidth / 2 };
            var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);

            List<EquationImage> images = new();

            foreach (var item in designStrengthsCalcs)
            {
                images.Add(new EquationImage(item.GetEquationLatexStringWithResults(_unitService.StressConverter)));
            }

            // Rows needed is the count halved and rounded up. For example, 5 strengths give
            // Ceiling(2.5) = 3 rows and 4 give 2.
            var numberToDraw = Convert.ToInt16(Math.Ceiling(Math.Round(designStrengthsCalcs.Count / 2d, 8)));
            var indexCounter = 0;
            for (int i = 0; i < numberToDraw; i++)
            {
                // The counter moves by two per row, so row i shows images 2i and 2i+1. With 5
                // images, the third row gets image 4 and null.
                var image1 = GetEquationImageOrNull(indexCounter, images);
                ++indexCounter;

                var image2 = GetEquationImageOrNull(indexCounter, images);
                ++indexCounter;

                var row = table.AddTableRowWithImages(image1, image2);
                row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            }

            // The heading is added only after the table is built but before the table itself.
            // KeepWithNext keeps it on the same page as the table.
            document.LastSection.AddParagraph("Design Strengths", Settings.HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
            document.LastSection.Add(table);
        }
    }

    /// <summary>
    /// Returns null instead of throwing when the index is past the end, which lets the caller fill
    /// a row's second cell even on an odd count.
    /// </summary>
    private static EquationImage? GetEquationImageOrNull(int index, List<EquationImage> equationImages)
    {
        EquationImage? image = null;

        if (index < equationImages.Count)
        {
            image = equationImages[index];
        }

        return image;
    }
}
