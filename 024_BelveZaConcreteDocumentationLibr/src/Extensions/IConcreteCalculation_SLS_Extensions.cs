/*
 * Writes serviceability limit state results into a MigraDoc document: crack width, natural
 * frequency, deflection, stress limitation, and creep and shrinkage parameters. Each
 * SetEquationToPdf overload asks its model for LaTeX strings formatted through the shared unit
 * converters, turns them into EquationImage objects, and places them in a table built by
 * TableFactory. It then appends a Heading4 description, a location or load combination paragraph,
 * and the table to document.LastSection, which is null in MigraDoc when the document has no
 * sections yet. The cracked stress check also draws three WPF canvases through the shared
 * DrawingServices, and GetStressDistribution supplies the sampled concrete stress curve for the
 * stress diagram.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Documentation.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_NaturalFrequency;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace BelveZa.Concrete.Documentation.Library.Extensions
{
    internal static class IConcreteCalculation_SLS_Extensions
    {
        /// <summary>
        /// A single UnitService instance from GetInstance supplies every geometry, force, moment,
        /// stress and frequency converter here, so its current settings decide how all printed
        /// values look.
        /// </summary>
        static readonly UnitService _unitService = UnitService.GetInstance();
        /// <summary>
        /// One DrawingServices instance is reused for every section, strain and stress drawing
        /// across all calls.
        /// </summary>
        static readonly DrawingServices _drawingServices = new DrawingServices();

        /// <summary>
        /// Shows the final creep coefficient as a plain dimensionless number with at most 2
        /// decimals and at least 3 significant figures; only SetParameters uses it, for EqB_1.
        /// </summary>
        static readonly IUnitConverter<Number> FinalCreepConverter = new UnitConverter<Number>()
        {
            Name = "Final creep",
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3,

            },
        };

        /// <summary>
        /// Shows the shrinkage strain in permille with at most 3 decimals and at least 4
        /// significant figures; only SetParameters uses it, for Eq3_8_Epsilon_cs.
        /// </summary>
        static readonly IUnitConverter<Number> ShrinkageConverter = new UnitConverter<Number>()
        {
            Name = "Shrinkage",
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Permille,
                MaximumNumbersOfDecimals = 3,
                MinimumSignificantFigures = 4,
            },
        };

        /// <summary>
        /// Builds one three-column row for the crack width check: a state label, the Eq7_8 equation
        /// when cracked, and the utilization equation.
        /// </summary>
        internal static void SetEquationToPdf(this Section7_3_4 model, Document document, LoadCombination loadCombination)
        {
            var latexString = model.GetCrackWidthUtilizationLatexStringWithResults(_unitService.GeometryConverter);
            var crackedState = "";
            EquationImage equationImage_success = null;
            var equationImage = new EquationImage(latexString);

            // The state is chosen from wk: exactly zero gives "Uncracked", and a positive value
            // gives "Cracked" plus the Eq7_8 image. A negative wk matches neither branch, so the
            // label stays empty and the middle cell gets null.
            if (model.wk == 0)
            {
                crackedState = "Uncracked";
            }

            if (model.wk > 0)
            {
                crackedState = "Cracked";
                var latexString2 = model.Eq7_8.EquationLatexString;
                equationImage_success = new EquationImage(latexString2);
            }

            // The three widths match the three items passed to the row below.
            var tableColumnWidths = new double[] { 5, 7, 5 };
            var table = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths);
            table.AddTableRowWithImagesOrParagraph(new List<object>()
            {
                new CustomParagraph(crackedState).Paragraph,
                    equationImage_success,
                    equationImage
            });
            // KeepWithNext on the heading and on the location paragraph keeps the heading, the
            // paragraph and the table together rather than leaving a heading alone at the bottom
            // of a page.
            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;
            var paragraph = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter,
           _unitService.ForceConverter,
           _unitService.BendingMomentConverter)).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes the first natural frequency utilization in a single row whose middle column is
        /// passed as null. Below the table it adds a fixed sentence on how the mass is determined.
        /// </summary>
        internal static void SetEquationToPdf(this SLS_NaturalFrequency model, Document document, LoadCombination loadCombination)
        {
            var latexString = model.GetFrequencyUtilizationLatexStringWithResults(_unitService.FrequencyConverter);
            var equationImage = new EquationImage(latexString);
            var equationDescription = "First natural frequency";

            var tableColumnWidths = new double[] { 5, 7, 5 };
            var table = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths);
            table.AddTableRowWithImagesOrParagraph(new List<object>()
            {
                new CustomParagraph(equationDescription).Paragraph,
                    null,
                    equationImage,
            });
            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;
            // Only the load combination name is printed here; the other checks print a sectional
            // force location string instead.
            var paragraph_2 = new CustomParagraph(loadCombination.Name).Paragraph;
            paragraph_2.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph_2);
            document.LastSection.Add(table);
            var description = "The mass is determined based on the loads acting on the structure";
            var paragraph = new CustomParagraph(description).Paragraph;
            document.LastSection.Add(paragraph);
        }

        /// <summary>
        /// Writes a deflection check as a four-column table. The first row holds the beam type, the
        /// deflection text, the reference length L and the relative deflection equation. Up to two
        /// more rows follow with the z and y displacement parts.
        /// </summary>
        internal static void SetEquationToPdf(this SE_DeflectionBase model, Document document, LoadCombination? loadCombination)
        {
            var sectionType = model.BeamSection.BeamType.ToString();
            var description = model.GetDeflectionString(_unitService.GeometryConverter, true);
            var length = "L = " + _unitService.XAxesConverter.GetDisplayString(model.ReferenceLength, true, null, true, null);
            var shrinkageZ = "u_{z,Shrinkage} = " + _unitService.GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UzShrinkage, true, null, true, null);
            var shrinkageY = "u_{y,Shrinkage} = " + _unitService.GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UyShrinkage, true, null, true, null);
            var uEdZ = "u_{z,Ed} = " + _unitService.GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UzEd, true, null, true, null);
            var uEdY = "u_{y,Ed} = " + _unitService.GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UyEd, true, null, true, null);
            // A null load combination selects the one-argument overload; otherwise the same method
            // is called with the extra flag set to true.
            var latexString = loadCombination == null
                ? model.GetRelativeDeflectionLatexStringWithResults(_unitService.GeometryConverter)
                : model.GetRelativeDeflectionLatexStringWithResults(_unitService.GeometryConverter, true);
            var equationImage = new EquationImage(latexString);

            var tableColumnWidths = new double[] { 4, 4, 4, 5 };
            var table = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths);
            table.AddTableRowWithImagesOrParagraph(new List<object>
            {
                new CustomParagraph(sectionType).Paragraph,
                new CustomParagraph(description).Paragraph,
                new CustomParagraph(length).Paragraph,
                equationImage
            });

            // A component equal to zero is passed as null instead of a paragraph. For example,
            // UzEd = 0 with a non-zero UzShrinkage puts only the shrinkage text into the second
            // cell of this row.
            table.AddTableRowWithImagesOrParagraph(new List<object>()
            {
               model.BeamSection.SectionalForce.UzEd != 0 ? new CustomParagraph(uEdZ).Paragraph : null,
               model.BeamSection.SectionalForce.UzShrinkage  != 0 
               ? new CustomParagraph(shrinkageZ).Paragraph : null,
            });

            // Same rule for the y direction. These rows pass two items, while the table has four
            // columns.
            table.AddTableRowWithImagesOrParagraph(new List<object>()
            {
               model.BeamSection.SectionalForce.UyEd != 0 ? new CustomParagraph(uEdY).Paragraph : null,
               model.BeamSection.SectionalForce.UyShrinkage  != 0 
               ? new CustomParagraph(shrinkageY).Paragraph : null,
            });

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;
            var paragraph = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination,
                 _unitService.XAxesConverter)).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes the stress limitation check. The heading and location paragraph come first, then
        /// the content depends on the runtime type of the model. An uncracked section gets a Navier
        /// maximum stress equation. A cracked section gets section, strain and stress drawings plus
        /// a row of key values. Any other subtype adds only the heading and paragraph.
        /// </summary>
        internal static void SetEquationToPdf(this Section7_2 model, Document document, LoadCombination loadCombination)
        {
            var latexString = model.GetStressUtilizationLatexStringWithResults();
            var equationImage_success = new EquationImage(latexString);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;
            var paragraph = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination,
                _unitService.XAxesConverter,
                _unitService.ForceConverter,
                _unitService.BendingMomentConverter)).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            if (model is Section7_2_SectionUncracked sectionUncracked)
            {
                var latexString2 = sectionUncracked.Eq_NaviersStressMax.GetEquationLatexStringWithResults(_unitService.StressConverter);
                var equationImage2 = new EquationImage(latexString2);

                var tableColumnWidths = new double[] { 5, 7, 5 };
                var table = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths);
                // The Navier equation goes in the first slot and the utilization equation in the
                // third slot; the second and fourth slots are null.
                table.AddTableRowWithImages(equationImage2, null, equationImage_success, null);
                document.LastSection.Add(table);
            }
            else if (model is Section7_2_SectionCracked sectionCracked)
            {
                var ConcreteSectionCalculator = sectionCracked.ConcreteSectionCalculator;
                // Each of the three square canvases is 240 units on a side, and
                // UpdateCanvasActualSize is called on each before anything is drawn into it.
                var height = 240;
                var concreteSectionImage = new Canvas { Height = height, Width = height };
                concreteSectionImage.UpdateCanvasActualSize();
                _drawingServices.GetDrawing(concreteSectionImage, sectionCracked.BeamSection.ConcreteSection, false,
                    ConcreteSectionCalculator.GetNeutralAxisDepth(),
                    ConcreteSectionCalculator.GetNeutralAxisDepth(),
                    ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees(),
                    ConcreteSectionCalculator.GetReinforcementContribution());

                var stressStrainDiagram = new Canvas { Height = height, Width = height };
                stressStrainDiagram.UpdateCanvasActualSize();

                // The strain diagram marks reinforcement depths only for bars flagged
                // UseInCompression or carrying a negative force. Distinct keeps each depth once
                // when several bars share it.
                _drawingServices.GetStrainAxisDrawing(stressStrainDiagram,
                    ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth(),
                    ConcreteSectionCalculator.StressStrainRelations.Epsilon_cu,
                    ConcreteSectionCalculator.GetNeutralAxisDepth(),
                    ConcreteSectionCalculator.GetReinforcementContribution()
                    .Where(item => item.LongitudinalReinforcement.UseInCompression || item.Force < 0)
                    .Select(item => item.Depth)
                    .Distinct(),
                    ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees(),
                    "ε_{c}");

                var stressDiagram = new Canvas { Height = height, Width = height };
                stressDiagram.UpdateCanvasActualSize();

                // The stress diagram receives distinct (depth, effective stress) pairs, so bars at
                // the same depth with the same stress are drawn once.
                var reinforementCotributionForStress = ConcreteSectionCalculator.GetReinforcementContribution()
                    .Select(item => (item.Depth, item.EffectiveStress)).Distinct();
                var forces = ConcreteSectionCalculator.GetForces();

                // GetStressDistribution is given the total rotated section depth as its
                // neutralAxisDepth argument, so the concrete stress curve is sampled over that
                // full depth.
                _drawingServices.GetStressAxisDrawing(stressDiagram,
                    ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth(),
                    ConcreteSectionCalculator.GetNeutralAxisDepth(),
                    reinforementCotributionForStress,
                    GetStressDistribution(ConcreteSectionCalculator.StressStrainRelations,
                    ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth()),
                    forces.TotalTensionForce,
                    forces.TotalCompressionForce,
                    forces.DepthTension,
                    forces.DepthCompression,
                    ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees());

                // The three images fill the first three columns; the fourth, 2-wide column gets no
                // content in this row.
                var tableColumnWidths = new double[] { 5, 5, 5, 2 };
                var table = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths);
                // KeepTogether and KeepWithNext keep the image row on one page and together with
                // the value table that follows.
                table.KeepTogether = true;
                table.Format.KeepWithNext = true;
                var row = table.AddRow();

                // Each canvas becomes an ImageData with a 5.0cm size before it is turned into a
                // MigraDoc image.
                var concreteSectionImageData = new ImageData(concreteSectionImage, "5.0cm");
                var stressStrainDiagramImageData = new ImageData(stressStrainDiagram, "5.0cm");
                var stressDiagramImageData = new ImageData(stressDiagram, "5.0cm");

                row.Cells[0].AddParagraph().Add(concreteSectionImageData.GetMigradocImage());
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                row.Cells[1].AddParagraph().Add(stressStrainDiagramImageData.GetMigradocImage());
                row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                row.Cells[2].AddParagraph().Add(stressDiagramImageData.GetMigradocImage());
                row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                row.Cells[2].VerticalAlignment = VerticalAlignment.Center;

                // The second table lists the neutral axis depth x, the neutral axis angle when
                // there is one, the top concrete strain, and the utilization equation.
                var tableColumnWidths2 = new double[] { 3, 4, 4, 6 };
                var table2 = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths2);
                table2.KeepTogether = true;
                table2.Format.KeepWithNext = true;
                var row2 = table2.AddRow();

                row2.Cells[0].AddParagraph("x=" + _unitService.GeometryConverter.GetDisplayString(ConcreteSectionCalculator.GetNeutralAxisDepth(), true, null, true, null));
                row2.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row2.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                // The angle is rounded to 2 decimals before it is tested, so it is printed only
                // when the neutral axis is not horizontal. For example, 179.996 rounds to 180.00
                // and is left out, while 12.345 is shown. The number is formatted through
                // RelativeDeflectionConverter.
                var angle = Math.Round(ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees(), 2);

                if (angle != 0 && angle != 180 && angle != -180)
                {
                    row2.Cells[1].AddParagraph("Neutral axis angle="
                        + _unitService.RelativeDeflectionConverter.GetDisplayDouble(angle) + "°");
                    row2.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                    row2.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                }

                // EpsilonAtTop is printed with the "N4" format, which gives four decimals and
                // culture-dependent group separators.
                row2.Cells[2].Add(new CustomParagraph("ε_{c} = " +
                    sectionCracked.ConcreteSectionCalculator.StressStrainRelations.EpsilonAtTop.ToString("N4")).Paragraph);

                // The same utilization image built at the start of this method goes in the last
                // column, aligned right.
                row2.Cells[3].AddParagraph().Add(equationImage_success.MigraDocImage);
                row2.Cells[3].Format.Alignment = ParagraphAlignment.Right;
                row2.Cells[3].VerticalAlignment = VerticalAlignment.Center;

                // Both tables go into the section after the heading and location paragraph, image
                // row first.
                document.LastSection.Add(table);
                document.LastSection.Add(table2);

            }
        }

        /// <summary>
        /// Adds a "Parameters" heading and a two-row table combining two models: the final creep
        /// coefficient from EqB_1 of the AnnexB model and the shrinkage strain from
        /// Eq3_8_Epsilon_cs of the shrinkage model. Each value is formatted with its own converter
        /// declared above.
        /// </summary>
        internal static void SetParameters(this AnnexB finalModel, Document document, Section3_1_4_ShrinkageStrain ShrinkageModel)
        {
            var title = "Parameters";

            var finalCreepDescription = "Final creep coefficient";
            var finalCreepLatexString = finalModel.EqB_1.GetEquationLatexStringWithResults(FinalCreepConverter);
            var finalCreepEquation = new EquationImage(finalCreepLatexString);

            var shrinkageDescription = "Shrinkage strain";
            var shrinkageEpsiknLatexString = ShrinkageModel.Eq3_8_Epsilon_cs.GetEquationLatexStringWithResults(ShrinkageConverter);
            var shrinkageEpsilon = new EquationImage(shrinkageEpsiknLatexString);

            var tableColumnWidths = new double[] { 5, 7, 5 };
            var table = TableFactory.SetupStandardDesignEquationTable(tableColumnWidths);
            table.AddTableRowWithImagesOrParagraph(new List<object>()
            {
                new CustomParagraph(finalCreepDescription).Paragraph,
                    null,
                    finalCreepEquation,
            });

            table.AddTableRowWithImagesOrParagraph(new List<object>()
            {
                new CustomParagraph(shrinkageDescription).Paragraph,
                    null,
                    shrinkageEpsilon,
            });

            document.LastSection.AddParagraph(title, "Heading4").Format.KeepWithNext = true;
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Samples the concrete stress curve for the stress diagram. Stress is taken at steps of
        /// neutralAxisDepth / 60 from 0 up to neutralAxisDepth, for example every 5 units over a
        /// depth of 300. Because x is built by repeated floating-point addition, the last sample
        /// may fall just past the depth and be skipped.
        /// </summary>
        private static IEnumerable<(double x, double σc)> GetStressDistribution(IStressStrainRelations stressStrain,
            double neutralAxisDepth)
        {
            var list = new List<(double x, double σc)>();
            var dx = neutralAxisDepth / 60;

            for (var x = 0.0d; x <= neutralAxisDepth; x += dx)
            {
                list.Add((x, stressStrain.GetStressDistribution(x)));
            }

            // Each x where the stress formula changes adds three points at the same x: the value
            // before, at and after it. A jump in the curve is drawn as a vertical step instead of
            // a slanted line between samples.
            foreach (var x in stressStrain.GetXValuesWhereStressDistributionChangesFormula())
            {
                list.Add((x, stressStrain.GetStressDistributionBefore(x)));
                list.Add((x, stressStrain.GetStressDistribution(x)));
                list.Add((x, stressStrain.GetStressDistributionAfter(x)));
            }

            // OrderBy is a stable sort, so the before, at and after points at one x keep their
            // insertion order. The sort runs lazily when the result is enumerated.
            var ordered = list.OrderBy(item => item.x);
            return ordered;
        }
    }
}
