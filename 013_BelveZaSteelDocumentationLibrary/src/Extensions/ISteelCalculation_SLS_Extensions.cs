/*
 * Writes serviceability-limit-state check results into a MigraDoc document. A deflection check and
 * a natural frequency check each become a description heading, a load-combination line and a
 * one-row equation table, appended to the document's last section. Display strings and LaTeX
 * equations come from the model's own formatting methods, using converters from one shared
 * UnitService instance. The LaTeX is rendered into an image that sits in the rightmost cell. Both
 * methods need document.LastSection to exist before they are called.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Documentation.Library.Services;
using BelveZa.Steel.Documentation.Library.Settings;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;

namespace BelveZa.Steel.Documentation.Library.Extensions
{
    internal static class ISteelCalculation_SLS_Extensions
    {
        /// <summary>
        /// Obtained once for the class and shared by both methods, so every value is formatted with
        /// the same unit converters.
        /// </summary>
        private static readonly UnitService _unitService = UnitService.GetInstance();

        internal static void SetEquationToPdf(this SE_DeflectionBase model, Document document, LoadCombination LoadCombination)
        {
            string loadCombination = model.GetLocationString(LoadCombination);
            string deflectionValue = model.GetDeflectionString(_unitService.GeometryConverter, withLimits: true);
            string beamLengthValue = $"L = {_unitService.XAxesConverter.GetDisplayString(model.ReferenceLength)}";
            string deflectionLimitValue;

            // With no combination, or an unnamed one, the relative deflection equation is built
            // without limits; otherwise limits are included. The deflection result string above
            // always includes limits.
            if (LoadCombination is null || LoadCombination.Name is null)
            {
                deflectionLimitValue = model.GetRelativeDeflectionLatexStringWithResults(_unitService.RelativeDeflectionConverter, _unitService.GeometryConverter, withLimits: false);
            }
            else
            {
                deflectionLimitValue = model.GetRelativeDeflectionLatexStringWithResults(_unitService.RelativeDeflectionConverter, _unitService.GeometryConverter, withLimits: true);
            }

            // Renders the chosen LaTeX string to an image for the last table cell.
            EquationImage _equationImage = new(deflectionLimitValue);

            // Four columns totalling 17 units: description, deflection result, reference length
            // and equation image, with the equation column widest.
            double[] columnWidths = [4.0, 4.0, 4.0, 5.0];
            Table EquationTable = TableFactory.SetupStandardDesignEquationTable(columnWidths);
            Row Row = EquationTable.AddRow();
            // The beam type of the section serves as the row description.
            Row.Cells[0].AddParagraph(model.BeamSection.BeamType.ToString()); //Description
            Row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            Row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            Row.Cells[1].AddParagraph(deflectionValue); //Result
            Row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            Row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
            Row.Cells[2].AddParagraph(beamLengthValue); //Reference length
            Row.Cells[2].Format.Alignment = ParagraphAlignment.Left;
            Row.Cells[2].VerticalAlignment = VerticalAlignment.Center;
            // The equation image is right-aligned, while the three text cells are left-aligned.
            Row.Cells[3].AddParagraph().Add(_equationImage.MigraDocImage); //Equations
            Row.Cells[3].Format.Alignment = ParagraphAlignment.Right;
            Row.Cells[3].VerticalAlignment = VerticalAlignment.Center;

            //Add Equation Description to PdfDocument
            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
            //Add Laoad Combination Name to PdfDocument
            document.LastSection.AddParagraph(loadCombination).Format.KeepWithNext = true;
            //Add Equation Table to PdfDocument
            document.LastSection.Add(EquationTable);
        }

        /// <summary>
        /// Unlike the deflection overload, this one reads LoadCombination.Name directly for the
        /// line under the heading.
        /// </summary>
        internal static void SetEquationToPdf(this SE2010_NaturalFrequency model, Document document, LoadCombination LoadCombination)
        {
            // A fixed label replaces the location-based description used for deflection.
            string loadCombination = "First natural frequency";
            string naturalFrequencyValue = model.GetNaturalFrequencyLatexStringWithResults(_unitService.FrequencyConverter);
            string massOfBeam = "The mass is determined based on the loads acting on the structure.";

            EquationImage _equationImage = new(naturalFrequencyValue);

            // Two columns totalling 17 units, the same overall width as the deflection table, with
            // the wide column for the label.
            double[] columnWidths = [12.0, 5.0];
            Table EquationTable = TableFactory.SetupStandardDesignEquationTable(columnWidths);
            Row Row = EquationTable.AddRow();
            Row.Cells[0].AddParagraph(loadCombination); //Description
            Row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            Row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            Row.Cells[1].AddParagraph().Add(_equationImage.MigraDocImage); //Equations
            Row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            Row.Cells[1].VerticalAlignment = VerticalAlignment.Center;

            //Add Equation Description to PdfDocument
            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
            //Add Laoad Combination Name to PdfDocument
            document.LastSection.AddParagraph(LoadCombination.Name).Format.KeepWithNext = true;
            //Add Equation Table to PdfDocument
            document.LastSection.Add(EquationTable);
            // Set after the table is added to the section; it keeps the table on the same page as
            // the mass note that follows.
            EquationTable.Format.KeepWithNext = true;
            // Closes the block with a fixed note on how the mass in the frequency equation is
            // obtained.
            document.LastSection.AddParagraph(massOfBeam);
        }
    }
}
