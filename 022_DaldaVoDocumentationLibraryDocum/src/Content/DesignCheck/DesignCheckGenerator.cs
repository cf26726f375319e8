/*
 * Builds the design-check part of a MigraDoc beam report. GetDesignCheckGenerator picks a steel,
 * concrete or timber subclass from the beam model's runtime type, and that subclass's
 * CreateDesignCheck writes into the document's last section. The protected helpers each append one
 * block: the heading, the analysis note, the design-code row, the partial-factor grid and the
 * buckling row. Blocks appear in the report in the order a subclass calls these helpers. The
 * helpers share no state beyond the Document and DocumentationInput passed to them.
 */
using MigraDocCore.DocumentObjectModel;
using DaldaVo.Documentation.Library.Documentation.Content.DesignCheck.ConcreteDesign;
using DaldaVo.Documentation.Library.Documentation.Content.DesignCheck.SteelDesign;
using DaldaVo.Documentation.Library.Documentation.Content.DesignCheck.TimberDesign;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam;
using DaldaVo.Documentation.Library.Documentation.Service;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using System;
using System.Linq;

namespace DaldaVo.Documentation.Library.Documentation.Content.DesignCheck
{
    internal abstract class DesignCheckGenerator
    {
        internal abstract void CreateDesignCheck(DocumentationInput input, Document document);    
        /// <summary>
        /// Only the steel generator receives the unit service. A model of none of the three types
        /// throws. A null beam matches no type test, so it falls to the last branch, where
        /// beam.GetType() throws a NullReferenceException instead of the message.
        /// </summary>
        internal static DesignCheckGenerator GetDesignCheckGenerator(BeamPropertiesModel beam, PDFUnitService unitService)
        {
            if (beam is SteelBeamPropertiesModel) { return new SteelDesignCheckGenerator(unitService); }
            else if (beam is ConcreteBeamPropertiesModel) { return new ConcreteDesignCheckGenerator(); }
            else if (beam is TimberBeamPropertiesModel) { return new TimberDesignCheckGenerator(); }
            else { throw new Exception($"Unknown beam type - {beam.GetType()}"); }
        }

        protected void SetTitleString(Document document)
        {
            // KeepWithNext holds the heading on the same page as the block written after it.
            document.LastSection.AddParagraph("Design Check", "Heading2").Format.KeepWithNext = true;
        }
        protected void SetSecondOrderEffectsString(Document document, DocumentationInput input)
        {
            var secondOrderEffectsString = GetSecondOrderEffectsString(input);
            // The base GetSecondOrderEffectsString never returns null or blank text, so this early
            // return matters only when an override does.
            if (string.IsNullOrWhiteSpace(secondOrderEffectsString)) { return; }
            // When the flag is set, the note is written as plain text. When it is clear, the note
            // carries the instability sentence and is set in red so it stands out.
            if (input.IsStableDueToSecondOrderEffects)
            {
                document.LastSection.AddParagraph(secondOrderEffectsString).Format.KeepWithNext = true;
            }
            else
            {
                var paragraph = document.LastSection.AddParagraph();
                paragraph.Format.KeepWithNext = true;

                // Create a formatted text object with the desired text and color
                var text = new FormattedText();
                text.AddText(secondOrderEffectsString);
                text.Color = Colors.Red;

                // Add the formatted text to the paragraph
                paragraph.Add(text);
            }
        }

        /// <summary>
        /// Cases: flag set and concrete beam gives the second-order sentence; flag set and any
        /// other beam gives the first-order sentence; flag clear gives the first-order sentence
        /// plus the instability warning, whatever the beam type.
        /// </summary>
        protected virtual string? GetSecondOrderEffectsString(DocumentationInput input)
        {
            if (input.IsStableDueToSecondOrderEffects && input.BeamProperties is ConcreteBeamPropertiesModel)
                { return "The internal forces are calculated using a second-order analysis."; }
            else if (input.IsStableDueToSecondOrderEffects)
                { return "The internal forces are calculated using a first-order analysis."; }
            else
                { return "The internal forces are calculated using a first-order analysis. The column is unstable due to second-order effects."; }
        }
        protected void SetBuckling(Document document, DocumentationInput input)
        {
            document.LastSection.AddParagraph("Buckling Settings", "Heading3").Format.KeepWithNext = true;
            // The table has one row with eight columns. Cells 0–2 hold the load attack point
            // label, text and image, and cells 4–6 hold the restraints. Cells 3 and 7 are left
            // empty.
            double[] columnWidths = { 3, 1, 2, 1, 3, 1, 2, 5 };
            var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
            var tableRow = table.AddRow();
            tableRow.Cells[0].AddParagraph("Load attack point");
            tableRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            tableRow.Cells[1].AddParagraph($"{input.StrongLAPText}");
            tableRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            // StrongLAPImage is read without a null check, so it must be set. Only RestraintImage
            // is tested.
            tableRow.Cells[2].AddParagraph().Add(input.StrongLAPImage.GetMigradocImage());
            tableRow.Cells[2].Format.Alignment = ParagraphAlignment.Left;
            if (input.RestraintImage is not null)
            {
                // Each restraint adds one more paragraph to the same two cells, so three
                // restraints appear as three stacked lines inside cells 4 and 5, not as three
                // rows.
                foreach (var restraint in input.RestraintText)
                {
                    tableRow.Cells[4].AddParagraph($"{restraint.Restraint}");
                    tableRow.Cells[4].Format.Alignment = ParagraphAlignment.Left;
                    tableRow.Cells[5].AddParagraph($"{restraint.Status}");
                    tableRow.Cells[5].Format.Alignment = ParagraphAlignment.Left;
                }
                tableRow.Cells[6].AddParagraph().Add(input.RestraintImage.GetMigradocImage());
                tableRow.Cells[6].Format.Alignment = ParagraphAlignment.Left;
            }

            document.LastSection.Add(table);
        }
        protected void SetDesignCodeTable(Document document, DocumentationInput input)
        {
            // Two columns hold the label on the left and the design-code value on the right.
            double[] columnWidths = { 3.6, 3.4 };
            var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);

            Paragraph DesignCode = new Paragraph();
            DesignCode.AddText("Design Code");
            DesignCode.Format.KeepWithNext = true;

            Paragraph DesignCodeString = new Paragraph();

            // When there is an image, it is locked to its aspect ratio at 0.20 cm high and
            // followed by two spaces, so the code text sits beside it. Without an image, only the
            // text is written.
            if (input.DesignCodeSettings.DesignCodeImage is not null)
            {
                var image = DesignCodeString.AddImage(input.DesignCodeSettings.DesignCodeImage.ConvertToMigraDoc().Source);
                image.LockAspectRatio = true;
                image.Height = "0.20cm";
                DesignCodeString.AddSpace(2);
                DesignCodeString.Format.KeepWithNext = true;
            }

            DesignCodeString.AddText($"{input.DesignCodeSettings.DesignCodeText}");

            var tableRow = table.AddTableRowWithTextLeftLeft(DesignCode, DesignCodeString);
            tableRow.Format.KeepWithNext = true;
            // Setting KeepWithNext on the row and on the table keeps this block on the same page
            // as the partial-factor grid that follows it.
            table.Format.KeepWithNext = true;
            document.LastSection.Add(table);
        }
        protected void SetPartialFactorsTable(Document document, DocumentationInput input)
        {
            // A null or empty factor list writes nothing, not even the "Partial Factors" label.
            if (input?.DesignCodeSettings?.PartialFactors is not null && input.DesignCodeSettings.PartialFactors.Any())
            {
                // Column 0 holds the label. Each factor then takes a triple of columns: symbol
                // (left-aligned), value (right-aligned) and a narrow spacer. The triples start at
                // 1, 4, 7 and 10, and the trailing spacer is absent from the last triple.
                double[] columnWidths = { 3.6, 0.85, 0.95, 0.6, 1.45, 0.95, 0.6, 1.45, 0.95, 0.6, 1.45, 0.95 };
                var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
                table.Columns[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                table.Columns[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                table.Columns[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                table.Columns[4].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                table.Columns[5].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                table.Columns[7].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                table.Columns[8].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                table.Columns[10].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                table.Columns[11].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;

                // cellPointer is the symbol column of the next factor and rowPointer is the row
                // being filled.
                int cellPointer = 1; 
                int rowPointer = 0;

                table.AddRow();
                table.Rows[0].Cells[0].AddParagraph("Partial Factors");

                for (int i = 0; i < input.DesignCodeSettings.PartialFactors.Count; i++)
                {
                    // The fifth factor would start at column 13, so a new row is opened. Example:
                    // with 6 factors, row 0 holds factors 0–3 in cells 1/2, 4/5, 7/8 and 10/11,
                    // and row 1 holds factors 4–5 in cells 1/2 and 4/5.
                    if (cellPointer > 10)
                    {
                        table.AddRow();
                        cellPointer = 1;
                        rowPointer += 1;
                    }

                    CustomParagraph paragraph = new CustomParagraph(input.DesignCodeSettings.PartialFactors[i].Item1);                    
                    table.Rows[rowPointer].Cells[cellPointer].Add(paragraph.Paragraph);
                    // "N3" gives three decimals with group separators from the current culture, so
                    // 1.1 prints as 1.100.
                    table.Rows[rowPointer].Cells[cellPointer + 1].AddParagraph($"{input.DesignCodeSettings.PartialFactors[i].Item2.ToString("N3")}");

                    cellPointer += 3; 
                }

                document.LastSection.Add(table);
            }
        }
    }
}
