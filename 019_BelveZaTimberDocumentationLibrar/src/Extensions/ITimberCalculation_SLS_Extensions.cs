/*
 * Writes serviceability checks for timber beams into a MigraDoc document: deflection and first
 * natural frequency. Each method builds LaTeX results into equation images, places them in tables
 * from TableFactory, and appends a heading, the tables and any text to the document's last
 * section. A document with at least one section must therefore be passed in. Units are formatted
 * by the converters of one shared unit service, and KeepWithNext keeps headings and tables with
 * what follows them.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Documentation.Library.Settings;
using BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
using BelveZa.Timber.Library.EN1995_1_1.Section7_NaturalFrequency;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;

namespace BelveZa.Timber.Documentation.Library.Extensions
{
	internal static class ITimberCalculation_SLS_Extensions
	{
		/// <summary>
		/// One shared unit-service instance supplies the converters for geometry, deflection, axis
		/// position and frequency in every method here.
		/// </summary>
		private static readonly BelveZa.Timber.Documentation.Library.Services.UnitService _unitService = UnitService
			.GetInstance();

		/// <summary>
		/// Builds two tables. The first is one row with the instantaneous deflection equation, the
		/// optional final deflection equation and the utilization. The second lists beam type,
		/// reference length and, with creep, kdef and ψ2.
		/// </summary>
		internal static void SetEquationToPdf(this SE_DeflectionBase model, Document document,
			LoadCombination loadCombination)
		{
			// Part 1
			double[] equationTableWidths = [6, 7, 4];
			// Three widths give three columns, one for each image passed to the row below.
			Table stableForces = TableFactory.SetupStandardDesignEquationTable(equationTableWidths);
			string stableForces_equationString = model.Eq_Uinst.GetEquationLatexStringWithResults(_unitService.GeometryConverter);
			var stableForces_equationImage = new EquationImage(stableForces_equationString);
			string stableForces_resultString = model.GetUtilizationLatexString(loadCombination, _unitService.RelativeDeflectionConverter, _unitService.GeometryConverter);
			var stableForces_resultImage = new EquationImage(stableForces_resultString);

			// Part 2
			double[] conditionTableWidths = [4, 3, 3, 3, 4];
			Table conditionTable = TableFactory.SetupStandardDesignEquationTable(conditionTableWidths);
			Paragraph condition1 =
				new CustomParagraph(model.BeamSection.BeamType.ToString()).Paragraph;
			Paragraph condition2 =
				new CustomParagraph("L = " + _unitService.XAxesConverter.GetDisplayString(model.BeamSection.ReferenceLength, true)).Paragraph;
			// These stay null when creep is excluded, so the creep cells are passed to the row
			// helpers as null.
			EquationImage? condition3_equationImage = null;
			Paragraph? condition3 = null;
			Paragraph? condition4 = null;
			// Only with creep enabled is the final deflection shown, together with the kdef and ψ2
			// values it uses, each formatted to two decimals.
			if (model.DesignSettings.SLSSettings.IncludeCreep)
			{
				string condition3_equationString = model.Eq2_4_UFin.GetEquationLatexStringWithResults(_unitService.GeometryConverter);
				condition3_equationImage = new EquationImage(condition3_equationString);
				condition3 =
					new CustomParagraph("k_{def} = " + model.kdef.ToString("n2")).Paragraph;
				condition4 =
					new CustomParagraph("ψ_{2} = " + model.DesignSettings.SLSSettings.Psi_2.ToString("n2")).Paragraph;
			}

			// Add Part 1
			stableForces.AddTableRowWithImages(stableForces_equationImage, condition3_equationImage, stableForces_resultImage);

			// Add Part 2
			conditionTable.AddTableRowWithTextLeft(condition1, condition2, condition3, condition4);

			// Add Pdf
			document.LastSection.AddParagraph(model.Description,
					HeadingStyleSettings.EquationDescriptionHeadingStyle)
				.Format.KeepWithNext = true;

			// Text giving where the governing force acts precedes both tables. KeepWithNext keeps
			// it on the same page as the equation table.
			Paragraph sectionalForceLocationText =
				new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.GeometryConverter)).Paragraph;
			sectionalForceLocationText.Format.KeepWithNext = true;
			// Output order is heading, location text, equation table, then condition table.
			document.LastSection.Add(sectionalForceLocationText);
			document.LastSection.Add(stableForces);
			document.LastSection.Add(conditionTable);
		}

		/// <summary>
		/// Writes one two-column row: a fixed label on the left and the frequency check image on
		/// the right, followed by a remark on how mass was found.
		/// </summary>
		internal static void SetEquationToPdf(this SLS_NaturalFrequency model, Document document)
		{
			var massDescription = "First natural frequency";
			var equationString = model.GetFrequencyUtilizationLatexStringWithResults(_unitService.FrequencyConverter);
			var massRemarks = "The mass is determined based on the loads acting on the structure.";
			var equationImage = new EquationImage(equationString);

			// Part 1
			var massTableWidths = new double[] { 12, 5 };
			var massTable = TableFactory.SetupStandardDesignEquationTable(massTableWidths);
			var massRow = massTable.AddRow();
			massRow.Cells[0].AddParagraph(massDescription);
			massRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
			massRow.Cells[0].VerticalAlignment = VerticalAlignment.Center;
			massRow.Cells[1].AddParagraph().Add(equationImage.MigraDocImage);
			massRow.Cells[1].Format.Alignment = ParagraphAlignment.Right;
			massRow.Cells[1].VerticalAlignment = VerticalAlignment.Center;

			document.LastSection.AddParagraph(model.Description,
					HeadingStyleSettings.EquationDescriptionHeadingStyle)
				.Format.KeepWithNext = true;
			document.LastSection.Add(massTable);
			// Keeps the table with the remark paragraph that follows it.
			massTable.Format.KeepWithNext = true;
			document.LastSection.AddParagraph(massRemarks);
		}
	}
}
