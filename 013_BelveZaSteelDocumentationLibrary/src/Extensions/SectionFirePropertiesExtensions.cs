/*
 * Builds a four-column MigraDoc table summarizing the fire design values of a steel section and
 * appends it to the document's last section. SetFireProperties turns each value into an
 * EquationImage: the section factors (chosen by which fire settings type is present), the steel
 * and critical temperatures, the reduction factors and the deflection limits. addTableRowWithImage
 * then writes each value as a row of description, symbol and image in columns 0 to 2. Column 3 of
 * the first heading row can hold a section picture merged down the whole table.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Visitors;
using BelveZa.Steel.Documentation.Library.Services;
using BelveZa.Steel.Documentation.Library.Settings;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Models.Settings;
using BelveZa.Steel.Library.Services;
using EvmeLia.Migradoc.Library.Factories;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using TableFactory = EvmeLia.Migradoc.Standard.Library.Factories.TableFactory;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using GarveZa;

namespace BelveZa.Steel.Documentation.Library.Extensions
{
    internal static class SectionFirePropertiesExtensions
    {
        /// <summary>
        /// Shared instance used below to format fire time and deflection in the current display
        /// units.
        /// </summary>
        static readonly UnitService _unitService = UnitService.GetInstance();

        /// <summary>
        /// A null crit omits the critical temperature row, and a null fireSection leaves column 3
        /// empty.
        /// </summary>
        internal static void SetFireProperties(this SectionFireProperties fireProperties, Document document, double? crit, double relativeDeflection, double deflection, ImageData fireSection)
        {
            EquationImage? amImage = null;
            EquationImage? amBImage = null;
            // Stays empty unless time settings are used, so in temperature mode the steel
            // temperature label has no "(R…)" suffix.
            string fireTime = "";
            if (fireProperties.FireSettings is FireTimeSettings timeSettings)
            {
                // Only amV is used here, so time-based settings never produce the boxed section
                // factor row.
                var (amV, amVb) = fireProperties.Section.GetAmVAndAmVb(timeSettings.FireExposure);
                var amVText = amV.ToString("N0") + "m^{-1}";
                amImage = new EquationImage(amVText);
                fireTime = "(R" + _unitService.TimeConverter.GetDisplayString(timeSettings.FireTime, false, null, true, null) + ")";
            }

            if (fireProperties.FireSettings is FireTemperatureSettings temperatureSettings)
            {
                var (amV, amVb) = fireProperties.Section.GetAmVAndAmVb(temperatureSettings.FireExposure);
                var amVText = amV.ToString("N0") + "m^{-1}";
                amImage = new EquationImage(amVText);

                // The boxed section factor is produced only in temperature mode, which is the only
                // case that adds its row below.
                var amVbText = amVb.ToString("N0") + "m^{-1}";
                amBImage = new EquationImage(amVbText);
            }

            // "N0" rounds to whole degrees, e.g. 612.4 becomes "612", followed by the degree
            // symbol and any fire time suffix.
            var steelTemperatureText = fireProperties.SteelTemperature.ToString("N0") + "^{\\circ}C" + fireTime;
            var steelTemperatureImage = new EquationImage(steelTemperatureText);

            EquationImage? critImage = null;
            if (crit is not null)
            {
                var critText = ((double)crit).ToString("N0");
                // A NaN value is still shown as text but without a degree sign.
                if (!double.IsNaN((double)crit))
                {
                    critText += "^{\\circ}C";
                }
                critImage = new EquationImage(critText);
            }

            // Column widths in order: description, symbol, value image, and a wide fourth column
            // for the section picture.
            var variableWidths = new double[] { 6.3, 1.4, 1.9, 7.4};

            var table = TableFactory.SetupStandardDesignEquationTable(variableWidths);

            // The row is kept because its fourth cell receives the section picture later.
            var firstHeadingRow = table.AddTableRowWithBoldHeaderText("Fire Parameters " + fireProperties.Section.SteelSection.Name, HeaderStyleSettings.EquationDescriptionHeadingStyle);

            //Add rows
            if (amImage is not null)
            {
                // The label depends on the settings type, since the time-based factor describes
                // unprotected steel.
                if (fireProperties.FireSettings is FireTimeSettings)
                    addTableRowWithImage(table, "Section factor (unprotected steel)", "A_{m}/V", amImage);
                else if (fireProperties.FireSettings is FireTemperatureSettings)
                    addTableRowWithImage(table, "Section factor", "A_{m}/V", amImage);
            }
            if (amBImage is not null)
                addTableRowWithImage(table, "Section factor (Boxed)", "[A_{m}/V]_{b}", amBImage);

            addTableRowWithImage(table, "Steel temperature", "θ_{a}", steelTemperatureImage);
            if (critImage is not null)
                addTableRowWithImage(table, "Critical steel temperatrue", "θ_{cr}", critImage);

            //Add rows to the fire properties table
            //Fire properties
            var kp02_theta_description = "Reduction factor yield strength class 4";
            // "N4" shows four decimals, e.g. 0.78 becomes "0.7800".
            var kp02_theta_image = new EquationImage(fireProperties.kp02_Theta.ToString("N4"));

            var ky_theta_description = "Reduction factor yield strength";
            var ky_theta_image = new EquationImage(fireProperties.ky_Theta.ToString("N4"));

            string kE_theta_description = "Reduction factor young's modulus";
            string kE_text = fireProperties.kE_Theta.ToString("N4");
            var kE_theta_image = new EquationImage(kE_text);

            var fireParameterTableHeading = table.AddTableRowWithBoldHeaderText(fireProperties.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle);
            addTableRowWithImage(table, kp02_theta_description, "k_{p02,θ}", kp02_theta_image);
            addTableRowWithImage(table, ky_theta_description, "k_{y,θ}", ky_theta_image);
            addTableRowWithImage(table, kE_theta_description, "k_{E,θ}", kE_theta_image);

            //FIre deflection check
            var relativeDeflectionTitle = "L/" + relativeDeflection.ToString("N0");
            var relativeDeflecitonImage = new EquationImage(relativeDeflectionTitle);

            var deflectionText = _unitService.GeometryConverter.GetDisplayString(deflection, true, null, true, null);
            var deflectionImage = new EquationImage(deflectionText);
            
            var fireDeflectionTableHeading = table.AddTableRowWithBoldHeaderText("Fire Deflection", HeaderStyleSettings.EquationDescriptionHeadingStyle);
            // An empty symbol leaves column 1 blank for the deflection rows.
            addTableRowWithImage(table, "Maximum relative deflection", "", relativeDeflecitonImage);
            addTableRowWithImage(table, "Maximum deflection", "", deflectionImage);
            if (fireSection is not null)
            {
                // An empty trailing row gives the merged picture cell room below the last value
                // row.
                table.AddRow();
                var image = fireSection.GetMigradocImage();
                firstHeadingRow.Cells[3].AddParagraph().Add(image);
                // MergeDown counts the rows below the cell, so this reaches the last row when the
                // heading row is the table's first row.
                firstHeadingRow.Cells[3].MergeDown = table.Rows.Count - 1;
                firstHeadingRow.Cells[3].Format.Alignment = ParagraphAlignment.Right;
                firstHeadingRow.Cells[3].VerticalAlignment = VerticalAlignment.Top;
            }
          
            // The table is appended to LastSection, so the document needs at least one section
            // before this call.
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Fills a new row's first three cells: the description is left-aligned and vertically
        /// centered, the symbol text is treated the same way, and the value image is right-aligned
        /// at the bottom of its cell.
        /// </summary>
        static void addTableRowWithImage(Table table, string text1, string text2, EquationImage image)
        {
            var row1 = table.AddRow();
            var equationDescription = new CustomParagraph(text1, null);
            row1.Cells[0].Add(equationDescription.Paragraph);
            row1.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row1.Cells[0].VerticalAlignment = VerticalAlignment.Center;

            var equationLatex = new CustomParagraph(text2, null);
            row1.Cells[1].Add(equationLatex.Paragraph);
            row1.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            row1.Cells[1].VerticalAlignment = VerticalAlignment.Center;

            row1.Cells[2].AddParagraph().Add(image.MigraDocImage);
            row1.Cells[2].Format.Alignment = ParagraphAlignment.Right;
            row1.Cells[2].VerticalAlignment = VerticalAlignment.Bottom;
        }
    }
}
