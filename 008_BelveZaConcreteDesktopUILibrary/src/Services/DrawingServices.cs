/*
 * Renders concrete sections, stress and strain diagrams and temperature heat maps onto WPF
 * canvases. Section drawings pick an adapter by the runtime type of the view model or section, let
 * it build a ConcreteSectionDrawer bound to the canvas, and then call drawer methods in a fixed
 * order: the section first, then optional measurements, axes or highlights. Strain and stress
 * diagrams bypass adapters and build their own drawers from the depth range of the data. Heat maps
 * convert AnnexA temperature results into draw models before drawing. HeatMapDrawingService
 * forwards heat map requests to a separate DrawingServices instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Helper;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Adapters;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;

namespace BelveZa.Concrete.DesktopUI.Library.Services
{
	#region DrawingServices

	public class DrawingServices
	{
		#region Create(adapter)

		/// <summary>
		/// Clearing first means each call replaces whatever was on the canvas. Measurements and
		/// axes are added only after the section, so they are placed over it. The wall flag is used
		/// only when the adapter returns a WallConcreteSectionDrawer; for every other shape it is
		/// ignored.
		/// </summary>
		public void GetDrawing(Canvas canvas, IConcreteViewModel viewModel, bool ShowMeasurements, bool showSmallBorderLinesForWall = false, bool showAxis = false)
		{
			canvas.Children.Clear();
			IConcreteSectionDrawingAdapter adapter = CreateAdapter(viewModel);
			var section = adapter.Adapt(canvas);

			// Set wall specific properties
			if (section is WallConcreteSectionDrawer wallSection)
			{
				// This must be set before DrawSection, which is the call that uses it.
				wallSection.ShowSmallBorderLines = showSmallBorderLinesForWall;
			}

			section.DrawSection();
			if (ShowMeasurements) section.DrawMeasurement();
			if (showAxis) section.DrawAxies();
		}

		/// <summary>
		/// Works like GetDrawing, but the highlighted rebars are turned into draw models by the
		/// same adapter that built the drawer. They are drawn last, over the section, measurements
		/// and axes.
		/// </summary>
		public void GetDrawingWithHighLight(Canvas canvas, IConcreteViewModel section, IEnumerable<BelveZa.Concrete.Library.Models.Reinforcement.LongitudinalReinforcement> longitudinalRebarsToHighLight, bool ShowMeasurements, bool showSmallBorderLinesForWall = false, bool showAxis = false)
		{
			canvas.Children.Clear();
			IConcreteSectionDrawingAdapter adapter = CreateAdapter(section);
			var concreteSection = adapter.Adapt(canvas);
			IEnumerable<Drawings.Models.RebarCrossSectionDrawModel> drawModel = adapter.GetRebarCrossSectionDrawModels(longitudinalRebarsToHighLight);

			// Set wall specific properties
			if (concreteSection is WallConcreteSectionDrawer wallSection)
			{
				wallSection.ShowSmallBorderLines = showSmallBorderLinesForWall;
			}

			concreteSection.DrawSection();
			if (ShowMeasurements) concreteSection.DrawMeasurement();
			if (showAxis) concreteSection.DrawAxies();
			concreteSection.DrawHighLight(drawModel);
		}

		/// <summary>
		/// The canvas point that GetDrawing puts a point of the section at, the point given from the
		/// section's centre (y to the right, z up), so that marks can be laid over the drawing.
		/// </summary>
		public System.Windows.Point GetCanvasPoint(Canvas canvas, IConcreteViewModel viewModel, double y, double z)
		{
			// A new adapter and drawer are built without clearing or drawing anything. Adding half
			// the figure width and height moves the origin from the figure corner to its centre.
			// For example, with a 300 by 500 figure, y = 50 and z = -100 become (200, 150) before
			// conversion to a canvas point.
			ConcreteSectionDrawer section = CreateAdapter(viewModel).Adapt(canvas);
			return section.XYCoordinateToCanvasPoint(section.GetFigureWidth() / 2 + y, section.GetFigureHeight() / 2 + z);
		}

		/// <summary>
		/// This overload takes a section object rather than a view model, so only rectangular,
		/// circular and T-shaped sections are accepted. It has no wall or axis options.
		/// </summary>
		public void GetDrawing(Canvas canvas, IConcreteSection section, bool ShowMeasurements)
		{
			canvas.Children.Clear();
			IConcreteSectionDrawingAdapterForConcreteSection adapter = CreateAdapter(section);
			ConcreteSectionDrawer concreteSection = adapter.Adapt(canvas);
			concreteSection.DrawSection();
			if (ShowMeasurements) concreteSection.DrawMeasurement();
		}

		public void GetDrawing(Canvas canvas, IConcreteViewModel viewModel, bool ShowMeasurements, double neutralAxis, double lambdaNeutralAxis, double rotation)
		{
			canvas.Children.Clear();
			IConcreteSectionDrawingAdapter adapter = CreateAdapter(viewModel);
			var section = adapter.Adapt(canvas);
			// This call replaces DrawSection here, so the outline and the neutral axis come from
			// one method.
			section.DrawSectionWithNeutralAxis(neutralAxis, lambdaNeutralAxis, rotation);
			if (ShowMeasurements) section.DrawMeasurement();
		}

		public void GetDrawing(Canvas canvas, IConcreteSection section, bool ShowMeasurements, double neutralAxis, double lambdaNeutralAxis, double rotation,
			List<BendingMomentCapacity.Library.Models.ReinforcementContribution> contributions)
		{
			canvas.Children.Clear();
			IConcreteSectionDrawingAdapterForConcreteSection adapter = CreateAdapter(section);
			// The reinforcement contributions go to the adapter, not to the drawing call, so they
			// are fixed when the drawer is built.
			var concreteSection = adapter.Adapt(canvas, contributions);
			concreteSection.DrawSectionWithNeutralAxis(neutralAxis, lambdaNeutralAxis, rotation);
			if (ShowMeasurements) concreteSection.DrawMeasurement();
		}

		public void GetCharredDrawing(Canvas canvas, IConcreteSection section, bool ShowMeasurements, double neutralAxis, double lambdaNeutralAxis, double rotation,
			ICharredDistances charredDistances,
			List<BendingMomentCapacity.Library.Models.ReinforcementContribution> contributions)
		{
			canvas.Children.Clear();
			IConcreteSectionDrawingAdapterForConcreteSection adapter = CreateAdapter(section);
			// The same charred distances are given both to the adapter that builds the drawer and
			// to the neutral-axis drawing, so both work from one set of values.
			ConcreteSectionDrawer concreteSection = adapter.AdaptCharred(canvas, contributions, charredDistances);
			concreteSection.DrawSectionWithCharredNeutralAxis(neutralAxis, lambdaNeutralAxis, rotation, charredDistances);
			if (ShowMeasurements) concreteSection.DrawMeasurement();
		}





		/// <summary>
		/// No DrawSection call is made here; the section and its colours come only from
		/// DrawHeatMap.
		/// </summary>
		public void GetHeatMapDrawing(Canvas canvas, IConcreteViewModel viewModel, AnnexA model, bool showToolTip, bool showReinforcementText)
		{
			canvas.Children.Clear();
			IConcreteSectionDrawingAdapter adapter = CreateAdapter(viewModel);
			ConcreteSectionDrawer concreteSection = adapter.Adapt(canvas);
			HeatMapDrawModel heatMapDrawModel = CreateHeatMapDrawModel(model);
			concreteSection.DrawHeatMap(heatMapDrawModel, showToolTip, showReinforcementText);
		}



		public void GetStrainAxisDrawing(Canvas canvas, double sectionDepth, double Epsilon_cu, double neutralAxis, IEnumerable<double> depths, double rotation, string strainNotationText = "ε_{c}")
		{
			canvas.Children.Clear();
			// DefaultIfEmpty(0) makes both bounds 0 when there are no depths, instead of Min and
			// Max throwing. For example, depths {30, 450, 470} give a minimum of 30 and a maximum
			// of 470. The sequence is read three times, so it must give the same items on each
			// pass.
			double minDepth = depths.DefaultIfEmpty(0).Min();
			double maxDepth = depths.DefaultIfEmpty(0).Max();

			var Section = new StrainDistributionDrawer(canvas, sectionDepth, Epsilon_cu, neutralAxis, maxDepth, minDepth);

			foreach (double depth in depths) Section.DrawStrain(depth);

			Section.DrawStrainAxis(maxDepth, minDepth);
			Section.DrawDottedLine();
			// Rotation comes after all drawing steps, and the notation is written after it and
			// takes the same angle.
			Section.Rotate(rotation);
			Section.WriteNotation(rotation, strainNotationText);

		}

		public void GetRectangularStressAxisDrawing(Canvas canvas, double sectionDepth, double etaFcd, double neutralAxis, double lambda, IEnumerable<(double number, double strain)> stress, double Ft, double Fc, double dybdeFt, double dybdeFc, double rotation, bool reduceEtaFcdBy10Percent)
		{
			canvas.Children.Clear();
			// The depth range comes only from the number part of each stress tuple; an empty
			// sequence gives 0 for both bounds.
			double minDepth = stress.Select(item => item.number).DefaultIfEmpty(0).Min();
			double maxDepth = stress.Select(item => item.number).DefaultIfEmpty(0).Max();

			var Section = new RectangularStressDistributionDrawer(canvas, sectionDepth, etaFcd, neutralAxis, lambda, maxDepth, minDepth);

			Section.DrawStress(stress);

			Section.DrawStressAxis(maxDepth, minDepth);
			Section.DrawDottedLine();
			// The force arrows are drawn before Rotate and are also given the angle; the notation
			// is written afterwards.
			Section.DrawForceArrows(Ft, Fc, dybdeFt, dybdeFc, rotation);
			Section.Rotate(rotation);
			Section.WriteNotation(dybdeFt, dybdeFc, rotation, reduceEtaFcdBy10Percent);


		}

		public void GetStressAxisDrawing(Canvas canvas, double sectionDepth, double neutralAxis,
			IEnumerable<(double number, double strain)> stress,
			IEnumerable<(double number, double strain)> stressDistribution,
			double Ft,
			double Fc,
			double dybdeFt,
			double dybdeFc,
			double rotation)
		{
			canvas.Children.Clear();

			// Only stress sets the depth range; the points in stressDistribution are drawn inside
			// that range but do not widen it.
			double minDepth = stress.Select(item => item.number).DefaultIfEmpty(0).Min();
			double maxDepth = stress.Select(item => item.number).DefaultIfEmpty(0).Max();

			var Section = new StressDistributionDrawer(canvas, sectionDepth, neutralAxis, maxDepth, minDepth);

			Section.DrawStress(stress);
			Section.DrawStressDistribution(stressDistribution);

			Section.DrawStressAxis(maxDepth, minDepth);
			Section.DrawDottedLine();
			Section.DrawForceArrows(Ft, Fc, dybdeFt, dybdeFc, rotation);
			Section.Rotate(rotation);
			Section.WriteNotation(dybdeFt, dybdeFc, rotation);
		}

		#endregion

		/// <summary>
		/// Builds the drawer the same way as GetDrawing but neither clears nor draws, and returns
		/// it wrapped for outside callers.
		/// </summary>
		public ExternalCanvasDrawingHelpers GetExternalCanvasDrawingHelpers(Canvas canvas, IConcreteViewModel viewModel)
		{
			IConcreteSectionDrawingAdapter adapter = CreateAdapter(viewModel);
			ConcreteSectionDrawer section = adapter.Adapt(canvas);

			return new ExternalCanvasDrawingHelpers(section);
		}

		#region FactoryMethod

		/// <summary>
		/// The first matching type wins, so the order of the checks matters if one view model type
		/// derives from another. A null or unlisted type fails every check and ends in
		/// ArgumentException.
		/// </summary>
		private IConcreteSectionDrawingAdapter CreateAdapter(IConcreteViewModel viewModel)
		{
			if (viewModel is RectangularConcreteViewModel rectangularViewModel)
				return new RectangularConcreteViewModelAdapter(rectangularViewModel);
			else if (viewModel is ColumnConcreteViewModel columnViewModel)
				return new ColumnConcreteViewModelAdapter(columnViewModel);
			else if (viewModel is CircularConcreteViewModel circularViewModel)
				return new CircularConcreteViewModelAdapter(circularViewModel);
			else if (viewModel is TShapeConcreteViewModel tShapeViewModel)
				return new TShapeConcreteViewModelAdapter(tShapeViewModel);
			else if (viewModel is WallConcreteViewModel wallViewModel)
				return new WallConcreteViewModelAdapter(wallViewModel);
			else
				throw new System.ArgumentException("Unsupported IConcreteViewModel type");
		}

		/// <summary>
		/// Column and wall view models have no counterpart here, so those section objects reach the
		/// exception.
		/// </summary>
		private IConcreteSectionDrawingAdapterForConcreteSection CreateAdapter(IConcreteSection section)
		{
			if (section is RectangularConcreteSection rectangularSection)
				return new RectangularConcreteSectionAdapter(rectangularSection);
			else if (section is CircularConcreteSection circularSection)
				return new CircularConcreteSectionAdapter(circularSection);
			else if (section is TShapeConcreteSection tShapeSection)
				return new TShapeConcreteSectionAdapter(tShapeSection);
			else
				throw new System.ArgumentException("Unsupported IConcreteSection type");
		}

		/// <summary>
		/// The concrete and rebar temperatures are converted into draw models; the stirrup
		/// temperature is passed on unchanged.
		/// </summary>
		private HeatMapDrawModel CreateHeatMapDrawModel(AnnexA model)
		{
			return new HeatMapDrawModel(
				ConvertToHeatMapConcreteTemperaturesDrawModels(model.ConcreteTemperatures),
				ConvertToHeatMapLongitudinalReinforcementDrawModel(model.RebarTemperatures),
				model.StirrupTemperature);
		}

		private static List<HeatMapConcreteTemperaturesDrawModel> ConvertToHeatMapConcreteTemperaturesDrawModels(List<(double distance, double normalizedHorizontalPosition, double normalizedVerticalPosition)> concreteTemperatures)
		{
			var output = new List<HeatMapConcreteTemperaturesDrawModel>();

			// Each tuple is reordered: the two normalized positions come first and the distance
			// moves to the last constructor argument.
			concreteTemperatures.ForEach(item => output
				.Add(new HeatMapConcreteTemperaturesDrawModel(item.normalizedHorizontalPosition, item.normalizedVerticalPosition, item.distance)));

			return output;
		}

		private static List<HeatMapLongitudinalReinforcementDrawModel> ConvertToHeatMapLongitudinalReinforcementDrawModel(List<(double normalizedDistance, BelveZa.Concrete.Library.Models.Reinforcement.LongitudinalReinforcement)> rebarTemperatures)
		{
			var output = new List<HeatMapLongitudinalReinforcementDrawModel>();

			// Item2 is the rebar: its y and z positions and nominal diameter are taken from it,
			// and the normalized distance goes last.
			rebarTemperatures.ForEach(item => output
				.Add(new HeatMapLongitudinalReinforcementDrawModel(
					item.Item2.yPosition, item.Item2.zPosition, item.Item2.Rebar.NominelDiameter, item.normalizedDistance)));

			return output;
		}

		#endregion

	}

	#endregion

	#region HeatMapDrawingService
	/// <summary>
	/// DrawingServices has no fields, so forwarding to this separate instance gives the same result
	/// as calling the inherited GetHeatMapDrawing.
	/// </summary>
	public class HeatMapDrawingService : DrawingServices
	{
		DrawingServices concreteSectionDrawingService = new DrawingServices();

		public void SetHeatMap(Canvas canvas, AnnexA model, IConcreteViewModel concreteSection, bool showToolTip, bool showReinforcementText)
		{
			concreteSectionDrawingService.GetHeatMapDrawing(canvas, concreteSection, model, showToolTip, showReinforcementText);
		}

	}

	#endregion
}
