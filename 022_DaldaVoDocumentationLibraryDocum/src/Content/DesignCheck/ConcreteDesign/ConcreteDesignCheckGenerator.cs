/*
 * Writes the concrete-specific part of a design check report into a MigraDoc document.
 * CreateDesignCheck acts only when the beam properties and equation results are the concrete types
 * and a section list is present. It then appends, in order, the title, second-order text, design
 * code, stiffness and partial factor tables, section properties, buckling settings, equations for
 * each enabled limit state, section check messages and calculation warnings. Each step appends to
 * the document's last section, so the call order is the order in the report. Heading styles and
 * unit converters are written into shared settings and the UnitService instance before the
 * equations object is created and filled.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties;
using BelveZa.Concrete.Documentation.Library.Services;
using BelveZa.Concrete.Documentation.Library.Settings;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Documentation.Library.Documentation.Content.DesignCheck.ConcreteDesign
{
    /// <summary>
    /// Concrete variant of the design check report: writes one block of tables, sketches,
    /// equations, checks and warnings when the section properties list has an entry.
    /// </summary>
    internal class ConcreteDesignCheckGenerator : DesignCheckGenerator
    {
        /// <summary>
        /// Overrides the base text so that a stable member gets an empty string; an unstable one
        /// keeps whatever the base class returns.
        /// </summary>
        protected override string GetSecondOrderEffectsString(DocumentationInput input)
        {
            return input.IsStableDueToSecondOrderEffects ? "" : base.GetSecondOrderEffectsString(input);
        }

        internal override void CreateDesignCheck(DocumentationInput input, Document document)
        {
            // Nothing is written unless the beam properties are ConcreteBeamPropertiesModel, the
            // results are ConcreteDesignEquationsResults and SectionProperties is not null; the
            // pattern variables give typed access to the concrete-only members below.
            if(input.BeamProperties is ConcreteBeamPropertiesModel beamProperties && input.SectionProperties != null && input.DesignEquationsResults != null && input.DesignEquationsResults is ConcreteDesignEquationsResults concreteResult)
            {
                // The block reads nothing from the section list, so it is written once when the
                // list has an entry.
                if (input.SectionProperties.Count > 0)
                {
                    SetTitleString(document);
                    SetSecondOrderEffectsString(document, input);
                    SetDesignCodeTable(document, input);

                    SetStiffnessTable(document, input);
                    SetPartialFactorsTable(document, input);

                    // A null list for a limit state becomes an empty list, so the equation setters
                    // below never receive null.
                    List<(IConcreteCalculation, LoadCombination)> uls = concreteResult.ULSDesignEquations ?? [];
                    List<(IConcreteCalculation, LoadCombination)> sls = concreteResult.SLSDesignEquations ?? [];
                    List<(IConcreteCalculation, LoadCombination)> als = concreteResult.ALSDesignEquations ?? [];
                    List<(IConcreteCalculation, LoadCombination)> fire = concreteResult.FireDesignEquations ?? [];

                    // Section properties come from the beam and section on the concrete beam
                    // model, not from the entries of input.SectionProperties.
                    BelveZa.Concrete.Documentation.Library.SectionProperties.SetSectionProperties(
                        document,
                        beamProperties.ConcreteBeam,
                        beamProperties.ConcreteSection);

                    SetLoadAttack(document, input);

                    // Must run before the equations are built so the heading styles and unit
                    // converters are already in place.
                    SetBelveZaDocumentationSettings(input);

                    var equations = new BelveZa.Concrete.Documentation.Library.ConcreteEquations();

                    if (input.ShowCalculationDetailsULS) equations.SetULSEquations(uls);
                    if (input.ShowCalculationDetailsSLS) equations.SetSLSEquations(sls);
                    if (input.ShowCalculationDetailsALS) equations.SetALSEquations(als);
                    if (input.ShowCalculationDetailsFire)
                    {
                        // A missing fire time is passed as 0; the damaged zones calculator is
                        // added only together with the fire equations.
                        equations.SetFireEquations(fire, input.FireTime ?? 0);
                        equations.SetFireParameters(concreteResult.DamagedZonesCalculator);
                    }

                    // Headings are added and the result appended even when no calculation-detail
                    // flag is set.
                    equations.AddEquationHeadings().AddToDocument(document);

                    SetConcreteSectionChecks(document, concreteResult);

                    SetConcreteCalculationWarnings(document, concreteResult);
                }
            }
        }

        /// <summary>
        /// Writes an underlined heading and then one paragraph per message, but only when the
        /// message list is non-null and has at least one entry.
        /// </summary>
        private void SetConcreteSectionChecks(Document document, ConcreteDesignEquationsResults concreteResult)
        {
            if (concreteResult.ConcreteSectionChecksMessages != null && concreteResult.ConcreteSectionChecksMessages.Any())
            {
                document.LastSection.AddParagraph().AddFormattedText("Concrete section checks", TextFormat.Underline);
                foreach (var message in concreteResult.ConcreteSectionChecksMessages)
                {
                    var paragraph = new CustomParagraph(message).Paragraph;
                    // KeepWithNext asks the renderer to keep each message on the same page as the
                    // paragraph after it.
                    paragraph.Format.KeepWithNext = true;
                    document.LastSection.Add(paragraph);
                }
            }
        }

        /// <summary>
        /// Same layout as the section checks: heading only when there is at least one warning, then
        /// one kept-together paragraph per warning.
        /// </summary>
        private void SetConcreteCalculationWarnings(Document document, ConcreteDesignEquationsResults concreteResult)
        {
            if (concreteResult.CalculationWarnings != null && concreteResult.CalculationWarnings.Any())
            {
                document.LastSection.AddParagraph().AddFormattedText("Calculation warnings", TextFormat.Underline);
                foreach (var message in concreteResult.CalculationWarnings)
                {
                    var paragraph = new CustomParagraph(message).Paragraph;
                    paragraph.Format.KeepWithNext = true;
                    document.LastSection.Add(paragraph);
                }
            }
        }

        /// <summary>
        /// Builds a two-column table with a fixed header row, then one row per tuple in
        /// ConcreteBucklingSettings, the first item going left and the second right.
        /// </summary>
        private void SetStiffnessTable(Document document, DocumentationInput input)
        {
            var widths = new double[] { 3.6, 6.4 };
            Table table = TableFactory.SetupStandardDesignEquationTable(widths);

            var row1Left = new Paragraph();
            row1Left.AddText("Internal Forces");

            var row1Right = new Paragraph();
            row1Right.AddText("Second-order analysis");

            var row = table.AddTableRowWithTextLeftLeft(row1Left, row1Right);
            row.Format.KeepWithNext = true;

            // An empty ConcreteBucklingSettings leaves the table with only the header row.
            foreach ((var row1, var row2) in input.ConcreteBucklingSettings)
            {
                var tableLeft = new Paragraph();
                tableLeft.AddText(row1);

                var tableRight = new Paragraph();
                tableRight.AddText(row2);

                row = table.AddTableRowWithTextLeftLeft(tableLeft, tableRight);
                row.Format.KeepWithNext = true;
            }
             
            // Every row and the table itself are marked KeepWithNext, so the table is held
            // together with the content that follows.
            table.Format.KeepWithNext = true;
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Builds a Buckling Settings heading and an eight-column, two-row table: columns 0 to 2
        /// hold the Z-axis text, load attack point and image, columns 4 to 6 the Y-axis
        /// equivalents, and columns 3 and 7 stay empty.
        /// </summary>
        protected void SetLoadAttack(Document document, DocumentationInput input)
        {
            document.LastSection.AddParagraph("Buckling Settings", "Heading3").Format.KeepWithNext = true;
            double[] tableColumnWidths = [3, 1, 2, 1, 3, 1, 2, 5];
            Table table = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths);

            var axesRow = table.AddRow();
            axesRow.Cells[0].AddParagraph("Z-Axis");
            axesRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
           
            var lapRow = table.AddRow();
            lapRow.Cells[0].AddParagraph("Load attack point");
            lapRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            lapRow.Cells[1].AddParagraph(input.StrongLAPText);
            lapRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            // The image goes in the first row and MergeDown = 1 makes that cell span both rows, so
            // the matching cell in the second row stays empty.
            axesRow.Cells[2].AddParagraph().Add(input.StrongLAPImage.GetMigradocImage());
            axesRow.Cells[2].Format.Alignment = ParagraphAlignment.Left;
            axesRow.Cells[2].MergeDown = 1;

            axesRow.Cells[4].AddParagraph("Y-Axis");
            axesRow.Cells[4].Format.Alignment = ParagraphAlignment.Left;
            
            lapRow.Cells[4].AddParagraph("load attack point");
            lapRow.Cells[4].Format.Alignment = ParagraphAlignment.Left;
            lapRow.Cells[5].AddParagraph(input.WeakLAPText);
            lapRow.Cells[5].Format.Alignment = ParagraphAlignment.Left;
            // Same layout as the Z-axis image: the weak-axis image spans both rows of column 6.
            axesRow.Cells[6].AddParagraph().Add(input.WeakLAPImage.GetMigradocImage());
            axesRow.Cells[6].Format.Alignment = ParagraphAlignment.Left;
            axesRow.Cells[6].MergeDown = 1;

            document.LastSection.Add(table);
        }

        /// <summary>
        /// Sets the heading style names on the static HeadingStyleSettings and copies each
        /// converter from input.PDFUnitService onto the shared UnitService instance; these values
        /// remain set after this method returns.
        /// </summary>
        private void SetBelveZaDocumentationSettings(DocumentationInput input)
        {
            HeadingStyleSettings.EquationDescriptionHeadingStyle = "Heading4";
            HeadingStyleSettings.EquationsHeadingStyle = "Heading3";


            UnitService unitService = UnitService.GetInstance();

            unitService.XAxesConverter = input.PDFUnitService.XAxesConverter;
            unitService.GeometryConverter = input.PDFUnitService.GeometryConverter;
            unitService.ForceConverter = input.PDFUnitService.ForceConverter;
            unitService.BendingMomentConverter = input.PDFUnitService.BendingMomentConverter;
            unitService.FrequencyConverter = input.PDFUnitService.FrequencyConverter;
            unitService.UtilizationConverter = input.PDFUnitService.UtilizationConverter;
            unitService.RelativeDeflectionConverter = input.PDFUnitService.RelativeDeflectionConverter;
            unitService.TimeConverter = input.PDFUnitService.TimeConverter;
            unitService.StressConverter = input.PDFUnitService.StressConverter;
            unitService.AreaConverter = input.PDFUnitService.AreaConverter;
            unitService.MomentOfInertiaConverter = input.PDFUnitService.MomentOfInertiaConverter;
            unitService.SectionModulusConverter = input.PDFUnitService.SectionModulusConverter;
            unitService.DensityConverter = input.PDFUnitService.DensityConverter;
        }
    }
}
