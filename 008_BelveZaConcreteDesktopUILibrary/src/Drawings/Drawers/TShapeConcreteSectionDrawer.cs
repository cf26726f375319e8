/*
 * Builds the WPF shapes of a T-section for the shared section drawer: the outline, a reduced
 * outline over a white full outline for charred sections, the stirrup, neutral-axis bands,
 * dimension lines and texts. Figure x runs from 0 to WidthFlange and y from 0 at the web bottom to
 * Height at the top, and every shape is placed through the base class's coordinate conversions.
 * All outlines come from GetOutline, which moves each face inward by a given depth, so the full,
 * rotated and charred versions share one corner sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using Shape = System.Windows.Shapes.Shape;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

/// <summary>
/// Draws a T-section: the flange of WidthFlange by ThicknessFlange on top and the web of WidthWeb
/// centred below it, with y measured upward from the bottom of the web at 0.
/// </summary>
internal class TShapeConcreteSectionDrawer : ConcreteSectionDrawer
{
	internal TShapeConcreteSectionDrawer(Canvas canvas, double widthFlange, double widthWeb, double thicknessFlange, double height, RectangularStirrupsDrawModel? stirrups, IEnumerable<RebarCrossSectionDrawModel> crossSections, IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalDescriptions) : base(canvas, height, widthFlange)
	{
		WidthFlange = widthFlange;
		WidthWeb = widthWeb;
		ThicknessFlange = thicknessFlange;
		Height = height;
		Stirrups = stirrups;
		LongitudinalRebars = crossSections;
		LongitudinalDescriptions = longitudinalDescriptions;
	}

	internal double WidthFlange { get; }
	internal double WidthWeb { get; }
	internal double ThicknessFlange { get; }
	internal double Height { get; }
	internal RectangularStirrupsDrawModel? Stirrups { get; }
	internal IEnumerable<LongitudinalRebarDescriptionDrawModel> LongitudinalDescriptions { get; }

	internal override void DrawMeasurement()
	{
		// The flange width is dimensioned 8 pixels above the top edge.
		Point flangeStart = XYCoordinateToCanvasPoint(0, Height);
		Point flangeEnd = XYCoordinateToCanvasPoint(WidthFlange, Height);
		flangeStart.Y -= 8;
		flangeEnd.Y -= 8;
		MeasurementsShapeBuilder.NewBuilder().SetStartPoint(flangeStart).SetEndPoint(flangeEnd)
			.SetText(UnitService.GeometryConverter.GetDisplayString(WidthFlange)).Build().AddThisShapeToCanvas(_canvas);

		// The height is dimensioned 8 pixels left of x = 0, the flange's left edge, since the web
		// is set in from it.
		Point heightStart = XYCoordinateToCanvasPoint(0, 0);
		Point heightEnd = XYCoordinateToCanvasPoint(0, Height);
		heightStart.X -= 8;
		heightEnd.X -= 8;
		MeasurementsShapeBuilder.NewBuilder().SetStartPoint(heightStart).SetEndPoint(heightEnd)
			.SetText(UnitService.GeometryConverter.GetDisplayString(Height)).Build().AddThisShapeToCanvas(_canvas);

		// The web width sits 8 pixels below the bottom, from WebLeft to WebRight, and is built
		// from the right end to the left.
		Point webStart = XYCoordinateToCanvasPoint(WebLeft, 0);
		Point webEnd = XYCoordinateToCanvasPoint(WebRight, 0);
		webStart.Y += 8;
		webEnd.Y += 8;
		MeasurementsShapeBuilder.NewBuilder().SetStartPoint(webEnd).SetEndPoint(webStart)
			.SetText(UnitService.GeometryConverter.GetDisplayString(WidthWeb)).Build().AddThisShapeToCanvas(_canvas);

		if (Stirrups is not null)
			new MeasurementsTextModel(_canvas, XCoordinateToCanvasCoordinate(WidthFlange / 2), YCoordinateToCanvasCoordinate(0) + 16, HorizontalAlignment.Center,
				VerticalAlignment.Top, Stirrups.Description, 14);

		foreach (LongitudinalRebarDescriptionDrawModel description in LongitudinalDescriptions)
		{
			// Description y values are taken from mid-height, e.g. YCoordinate -0.2 on a 0.6
			// section places the text at 0.1, at the flange's right edge.
			new MeasurementsTextModel(_canvas, XCoordinateToCanvasCoordinate(WidthFlange), YCoordinateToCanvasCoordinate(Height / 2 + description.YCoordinate),
				HorizontalAlignment.Left, VerticalAlignment.Center, description.Description, 15);
		}
	}

	protected override ConcreteShape GetConcreteShape()
	{
		return GetOutline(0, 0, 0, 0, 0, 0);
	}

	protected override ConcreteShape GetConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation)
	{
		ConcreteShape concreteShape = GetOutline(0, 0, 0, 0, 0, rotation);
		concreteShape.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2),
			YCoordinateToCanvasCoordinate(_figureHeight / 2));
		concreteShape.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));
		return concreteShape;
	}

	protected override IEnumerable<ConcreteShape> GetCharredConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation, ICharredDistances charredDistances)
	{
		// Only T-shape charring depths fit this outline; any other ICharredDistances throws.
		ICharredDistancesTShape charred = charredDistances as ICharredDistancesTShape ?? throw new Exception("Charred distance does not match expected Type.");
		// The full outline is drawn white underneath, so the charred rim shows as the band between
		// it and the reduced section.
		ConcreteShape original = GetOutline(0, 0, 0, 0, 0, 0);
		original.Fill = Brushes.White;

		ConcreteShape reduced = GetOutline(charred.azFlangeTop, charred.azFlangeSides, charred.azFlangeBottom, charred.azWebSides, charred.azWebBottom, rotation);
		reduced.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2),
			YCoordinateToCanvasCoordinate(_figureHeight / 2));
		reduced.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));
		return new List<ConcreteShape> { original, reduced };
	}

	protected override IEnumerable<Shape> GetShearReinforcement()
	{
		if (Stirrups is null)
			return new List<Shape>();
		return ShearReinforcementShapeBuilder.NewBuilder()
			.SetRectangularShearReinforcementShape(XCoordinateToCanvasCoordinate(Stirrups.XMin),
				XCoordinateToCanvasCoordinate(Stirrups.XMax),
				YCoordinateToCanvasCoordinate(Stirrups.YMin),
				YCoordinateToCanvasCoordinate(Stirrups.YMax),
				ConvertToCanvasDistance(Stirrups.NominalDiameter),
				ConvertToCanvasDistance(Stirrups.MandrelDiameter))
			.Build();
	}

	protected override Rect GetNeutralAxisRect(double neutralAxis)
	{
		// Same banding as the rectangular section: from the top edge down for a positive depth,
		// from the bottom edge up for a negative one.
		double bigWidth = _canvas.ActualHeight + _canvas.ActualWidth;
		if (neutralAxis > 0)
			return new Rect(0, 0, bigWidth, ConvertToCanvasDistance(neutralAxis));
		// For a negative depth the band starts |x| above the scaled bottom, e.g. Height 0.6 and x
		// = -0.2 start it at the scaled 0.4 from the top, and runs down past the section.
		if (neutralAxis < 0)
			return new Rect(0, ConvertToCanvasDistance(Height) + ConvertToCanvasDistance(neutralAxis), bigWidth, bigWidth);
		// A zero depth gives an empty rectangle, so no band is drawn.
		return new Rect(0, 0, 0, 0);
	}

	protected override void GetStirrupHeatText(double stirrupTemperature)
	{
		if (Stirrups is null)
			return;
		// The text sits 4 pixels right of the stirrup's left side at mid-height of the web, e.g.
		// (0.6 - 0.15) / 2 = 0.225 above the bottom; n0 rounds the temperature to whole degrees.
		new MeasurementsTextModel(_canvas, XCoordinateToCanvasCoordinate(Stirrups.XMin) + 4, YCoordinateToCanvasCoordinate((Height - ThicknessFlange) / 2), HorizontalAlignment.Left, VerticalAlignment.Center,
			stirrupTemperature.ToString("n0") + "°C", 14);
	}

	/// <summary>
	/// With the web centred under the flange, a 1.0 flange and a 0.3 web give WebLeft 0.35 and
	/// WebRight 0.65.
	/// </summary>
	private double WebLeft => (WidthFlange - WidthWeb) / 2;

	private double WebRight => (WidthFlange + WidthWeb) / 2;

	/// <summary>
	/// The T outline, each face moved inward by its given depth (all zero for the full section).
	/// </summary>
	private ConcreteShape GetOutline(double flangeTop, double flangeSides, double flangeBottom, double webSides, double webBottom, double rotation)
	{
		// The flange underside moves up by the flange-bottom depth, e.g. Height 0.6,
		// ThicknessFlange 0.15 and 0.02 give 0.47; the web's top corners end at this height too.
		double flangeUnderside = Height - ThicknessFlange + flangeBottom;
		// Corners are traced from the web's bottom left to bottom right, up the web's right side,
		// out along the flange underside, over the top and back down to the web's left side; the
		// web sides move in by webSides, the flange sides by flangeSides and the top down by
		// flangeTop.
		return ConcreteShapeBuilder.NewBuilder()
			.SetStartPoint(RotatedXYCoordinateToCanvasPoint(WebLeft + webSides, webBottom, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(WebRight - webSides, webBottom, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(WebRight - webSides, flangeUnderside, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(WidthFlange - flangeSides, flangeUnderside, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(WidthFlange - flangeSides, Height - flangeTop, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(flangeSides, Height - flangeTop, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(flangeSides, flangeUnderside, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(WebLeft + webSides, flangeUnderside, rotation))
			.Build();
	}
}
