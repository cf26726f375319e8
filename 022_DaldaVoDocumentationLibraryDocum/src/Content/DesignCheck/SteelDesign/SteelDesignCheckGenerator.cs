/*
 * Writes the steel design-check section. SteelDesignCheckGenerator runs the shared base helpers,
 * then writes a section-properties table with a drawn cross-section and the buckling row, and
 * finally adds the equation pages from the external steel documentation library.
 * SectionPropertiesGenerator fills the properties table with values formatted by the
 * PDFUnitService converters. It renders the section onto an off-screen WPF canvas that becomes the
 * image in the last column. Before the equations are written, the library's static heading styles
 * and its singleton unit service are overwritten from the input, so that step must come before
 * AddToDocument.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam;
using DaldaVo.Documentation.Library.Documentation.Service;
using BelveZa.Steel.Library.Models.Interfaces;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Services;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace DaldaVo.Documentation.Library.Documentation.Content.DesignCheck.SteelDesign
{
    /// <summary>
    /// Each instance keeps its own DrawingServices and the unit service it was given, and uses them
    /// for the value strings and the drawing.
    /// </summary>
    internal class SectionPropertiesGenerator
    {
        private readonly DrawingServices _drawingServices = new DrawingServices();
        private readonly PDFUnitService _unitService;
        public SectionPropertiesGenerator(PDFUnitService unitService)
        {
            _unitService = unitService;
        }
        internal void SetSectionProperties(Document document, DocumentationInput input, SteelBeamPropertiesModel steelBeamProperties)
        {
            // The columns are: label, symbol, value, second symbol, second value, and a 6-wide
            // column for the section image.
            double[] columnWidths = { 3.6, 1, 3, 1.5, 2.5, 6 };
            var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
            table.Columns[0].Format.Alignment = ParagraphAlignment.Left;
            table.Columns[0].Format.SpaceAfter = new Unit(5);
            table.Columns[1].Format.Alignment = ParagraphAlignment.Left;
            table.Columns[2].Format.Alignment = ParagraphAlignment.Right;
            table.Columns[3].Format.Alignment = ParagraphAlignment.Left;
            table.Columns[3].Format.LeftIndent = 10;
            table.Columns[4].Format.Alignment = ParagraphAlignment.Right;

            // The property rows are added before the image so that the final row count is known
            // when the image cell is merged down.
            setRelevantSectionProperties(table, steelBeamProperties.Section);        

            // The extra empty row below the properties gives the merged image cell one more row of
            // height.
            table.AddRow();

            ImageData imageData = getSectionImage(steelBeamProperties.Section, input);

            table.Rows[0].Cells[5].AddParagraph().Add(imageData.GetMigradocImage());
            // MergeDown counts the rows below the cell. With five property rows plus the empty
            // row, Rows.Count is 6, so MergeDown is 5 and the image spans rows 0 to 5.
            table.Rows[0].Cells[5].MergeDown = table.Rows.Count - 1;
            table.Rows[0].Cells[5].Format.Alignment = ParagraphAlignment.Right;
            table.Rows[0].Cells[5].VerticalAlignment = VerticalAlignment.Top;

            // Keeps the first row on the same page as the rest of the table.
            table.Rows[0].Format.KeepWithNext = true;
            document.LastSection.Add(table);
        }
        private ImageData getSectionImage(MiviZo.Steel.Library.Models.Sections.ISection section, DocumentationInput input)
        {
            // The drawing shows axes, measurements and the shear centre. It uses the report's
            // geometry and slope converters, so dimensions match the units used in the text.
            var trainingDrawSectionSettings = new SteelDrawSectionSettings(false, false)
            {
                ShowAxis = true,
                ShowMeasurements = true,              
                ShowShearCenter = true,
                GeometryConverter = _unitService.GeometryConverter,
                SlopeConverter = _unitService.SlopeConverter,
            };
            // The PDF brush is applied after the settings object is built, so it overrides
            // whatever brush the constructor set.
            trainingDrawSectionSettings.SetSteelSectionBrushForPDF();

            Canvas canvas = getCanvas();

            _drawingServices.GetDrawing(canvas, section, trainingDrawSectionSettings);

            // The drawn canvas is wrapped as image data with the size string "5.0cm".
            ImageData imageData = new ImageData(canvas, "5.0cm");

            return imageData;
        }
        private void setRelevantSectionProperties(Table table, MiviZo.Steel.Library.Models.Sections.ISection? steelSection)
        {
            // A null section adds no rows, leaving only the empty row added by the caller.
            if (steelSection is not null)
            {
                var row = table.AddRow();
                // Symbols such as "I_{y}" are passed to CustomParagraph as markup strings, the
                // same way as the partial-factor symbols.
                row.Cells[0].Add(new CustomParagraph("Moment of inertia").Paragraph);
                row.Cells[1].Add(new CustomParagraph("I_{y}").Paragraph);
                row.Cells[2].Add(new CustomParagraph(_unitService.MomentOfInertiaConverter.GetDisplayString(steelSection.Iy, true, null, true)).Paragraph);
                row.Cells[3].Add(new CustomParagraph("I_{z}").Paragraph);
                row.Cells[4].Add(new CustomParagraph(_unitService.MomentOfInertiaConverter.GetDisplayString(steelSection.Iz, true, null, true)).Paragraph);

                var row2 = table.AddRow();
                row2.Cells[0].Add(new CustomParagraph("Cross section area").Paragraph);
                row2.Cells[1].Add(new CustomParagraph("A").Paragraph);
                row2.Cells[2].Add(new CustomParagraph(_unitService.AreaConverter.GetDisplayString(steelSection.A, true, null, true)).Paragraph);

                var row3 = table.AddRow();
                row3.Cells[0].Add(new CustomParagraph("Section modulus").Paragraph);
                row3.Cells[1].Add(new CustomParagraph("W_{el,y}").Paragraph);
                row3.Cells[2].Add(new CustomParagraph($"{_unitService.SectionModulusConverter.GetDisplayString(steelSection.W_ely, true, null, true)}").Paragraph);
                row3.Cells[3].Add(new CustomParagraph("W_{el,z}").Paragraph);
                row3.Cells[4].Add(new CustomParagraph(_unitService.SectionModulusConverter.GetDisplayString(steelSection.W_elz, true, null, true)).Paragraph);

                // Row 4 has no label in cell 0, so the plastic moduli read as a continuation of
                // the "Section modulus" row above it.
                var row4 = table.AddRow();
                row4.Cells[1].Add(new CustomParagraph("W_{pl,y}").Paragraph);
                row4.Cells[2].Add(new CustomParagraph($"{_unitService.SectionModulusConverter.GetDisplayString(steelSection.W_ply, true, null, true)}").Paragraph);
                row4.Cells[3].Add(new CustomParagraph("W_{pl,z}").Paragraph);
                row4.Cells[4].Add(new CustomParagraph(_unitService.SectionModulusConverter.GetDisplayString(steelSection.W_plz, true, null, true)).Paragraph);

                var row5 = table.AddRow();
                row5.Cells[0].Add(new CustomParagraph("Weight").Paragraph);
                row5.Cells[1].Add(new CustomParagraph("g").Paragraph);
                row5.Cells[2].Add(new CustomParagraph(_unitService.SelfWeightConverter.GetDisplayString(steelSection.G, true, null, true)).Paragraph);
            }
        }
        private Canvas getCanvas()
        {
            // The canvas is a fixed 300 by 300 with a transparent background, so only the drawn
            // section shows in the PDF.
            Canvas canvas = new Canvas();
            canvas.Width = 300;
            canvas.Height = 300;
            canvas.Background = Brushes.Transparent;

            // Simulate the Measure and Arrange lifecycle
            var measureSize = new System.Windows.Size((int)canvas.Width, (int)canvas.Height);
            // A WPF element that is never shown in a window has no layout until Measure and
            // Arrange run. Without these calls its actual size stays zero when it is rendered to
            // an image.
            canvas.Measure(measureSize);
            var arrangeRect = new System.Windows.Rect(measureSize);
            canvas.Arrange(arrangeRect);

            return canvas;
        }
    }
    internal class SteelDesignCheckGenerator : DesignCheckGenerator
    {
        private readonly SectionPropertiesGenerator _sectionPropertiesGenerator;
        public SteelDesignCheckGenerator(PDFUnitService unitService)
        {
            _sectionPropertiesGenerator = new SectionPropertiesGenerator(unitService);
        }

        internal override void CreateDesignCheck(DocumentationInput input, Document document)
        {
            // If the beam is not steel, the section list is null, or the results are not steel
            // results, nothing is written.
            if (input.BeamProperties is SteelBeamPropertiesModel beamProperties && input.SectionProperties is not null && input.DesignEquationsResults is not null
               && input.DesignEquationsResults is SteelDesignEquationsResults designEquationsResults)
            {
                // The block reads nothing from the section list, so it is written once when the
                // list has an entry.
                if (input.SectionProperties.Count > 0)
                {
                    SetTitleString(document);
                    SetSecondOrderEffectsString(document, input);
                    SetDesignCodeTable(document, input);
                    SetPartialFactorsTable(document, input);

                    // Missing result lists are replaced with empty ones, so the library setters
                    // below never receive null.
                    var ULSDesignEquations = designEquationsResults.ULSDesignEquations ?? new List<(ISteelCalculation, BelveZa.Library.Models.LoadCombination)>();
                    var SLSDesignEquations = designEquationsResults.SLSDesignEquations ?? new List<(ISteelCalculation, BelveZa.Library.Models.LoadCombination)>();
                    var ALSDesignEquations = designEquationsResults.ALSDesignEquations ?? new List<(ISteelCalculation, BelveZa.Library.Models.LoadCombination)>();
                    var FireDesignEquations = designEquationsResults.FireDesignEquations ?? new List<(ISteelCalculation, BelveZa.Library.Models.LoadCombination)>();

                    
                    SetSectionProperties(document, input, beamProperties);
                    SetBuckling(document, input);

                    SetBelveZaDocumentationSettings(input);

                    var beamEquations = new BelveZa.Steel.Documentation.Library.SteelEquations();
                    // Each ShowCalculationDetails flag adds one load-situation group. Fire also
                    // passes the fire section properties, the critical temperature, both
                    // deflections and the fire section image.
                    if (input.ShowCalculationDetailsULS) { beamEquations.SetULSEquations(ULSDesignEquations); }
                    if (input.ShowCalculationDetailsSLS) { beamEquations.SetSLSEquations(SLSDesignEquations); }
                    if (input.ShowCalculationDetailsALS) { beamEquations.SetALSEquations(ALSDesignEquations); }
                    if (input.ShowCalculationDetailsFire) { beamEquations.SetFireEquations(FireDesignEquations).SetFireProperties(designEquationsResults.SectionFireProperties, designEquationsResults.CriticalSteelTemperatrue, designEquationsResults.RelativeFireDeflection, designEquationsResults.FireDeflection, input.FireSectionImage); }

                    // Headings are added after every group has been set, and then the whole
                    // equation set is written to the document in one call.
                    beamEquations
                        .AddEquationHeadings()
                        .AddToDocument(document);
                }
            }
        }            
        private void SetSectionProperties(Document document, DocumentationInput input, SteelBeamPropertiesModel steelBeam)
        {
            // The heading names the section and steel grade and is kept with the table that
            // follows it.
            document.LastSection.AddParagraph($"Section Properties - {steelBeam.Section.Name} {steelBeam.SteelGrade}", "Heading3").Format.KeepWithNext = true;
            _sectionPropertiesGenerator.SetSectionProperties(document, input, steelBeam);
        }

        private void SetBelveZaDocumentationSettings(DocumentationInput input)
        {
            //Change Heading Style
            BelveZa.Steel.Documentation.Library.Settings.HeaderStyleSettings.EquationDescriptionHeadingStyle = "Heading4";
            BelveZa.Steel.Documentation.Library.Settings.HeaderStyleSettings.EquationsHeadingStyle = "Heading3";

            //Change Unit Service
            var unitService = BelveZa.Steel.Documentation.Library.Services.UnitService.GetInstance();
            unitService.XAxesConverter = input.PDFUnitService.XAxesConverter;
            unitService.UtilizationConverter = input.PDFUnitService.UtilizationConverter;
            unitService.ForceConverter = input.PDFUnitService.ForceConverter;
            unitService.StressConverter = input.PDFUnitService.StressConverter;
            unitService.GeometryConverter = input.PDFUnitService.GeometryConverter;
            unitService.TimeConverter = input.PDFUnitService.TimeConverter;
            unitService.BendingMomentConverter = input.PDFUnitService.BendingMomentConverter;
            unitService.RelativeDeflectionConverter = input.PDFUnitService.RelativeDeflectionConverter;
        }
    }
}
