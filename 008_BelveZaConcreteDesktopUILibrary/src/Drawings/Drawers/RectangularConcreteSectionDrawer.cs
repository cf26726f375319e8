/*
 * Draws a rectangular concrete cross-section of Height by Width on a WPF Canvas by filling the
 * hooks of ConcreteSectionDrawer: the concrete outline, stirrups, longitudinal bars, the
 * neutral-axis regions, dimension lines and text labels. Every model coordinate passes through the
 * base class's conversion helpers before it reaches the canvas, and rotated variants also get a
 * RenderTransform about the canvas point of the figure centre. For fire cases, a rectangular
 * ICharredDistances shrinks the outline side by side and shifts the bars to match.
 * SuppressWidthMeasurement and ShowCutBorderLines change what the drawing methods produce, so they
 * must be set before those methods run.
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
using Line = System.Windows.Shapes.Line;
using Shape = System.Windows.Shapes.Shape;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

internal class RectangularConcreteSectionDrawer : ConcreteSectionDrawer
{
	/// <summary>
	/// Height and width are passed to the base constructor and also kept here, and the bar models
	/// are stored in LongitudinalRebars, a member not declared in this class.
	/// </summary>
	internal RectangularConcreteSectionDrawer(Canvas canvas, double height, double width, IEnumerable<RebarCrossSectionDrawModel> crossSections, IEnumerable<RectangularStirrupsDrawModel> stirrups, IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalDescriptions) : base(canvas, height, width)
	{
		Height = height;
		Width = width;
		LongitudinalRebars = crossSections;
		Stirrups = stirrups;
		LongitudinalDescriptions = longitudinalDescriptions;
	}

	internal double Height { get; }

	internal double Width { get; }

	internal IEnumerable<RectangularStirrupsDrawModel> Stirrups { get; }

	internal IEnumerable<LongitudinalRebarDescriptionDrawModel> LongitudinalDescriptions { get; }

	/// <summary>
	/// When true, DrawWidthMeasurement returns at once and no width dimension is drawn.
	/// </summary>
	internal bool SuppressWidthMeasurement { get; set; }

	/// <summary>
	/// When true, GetShearReinforcement appends two dash-dot lines at x = 0 and x = Width after the
	/// stirrups.
	/// </summary>
	internal bool ShowCutBorderLines { get; set; }

	/// <summary>
	/// Each step adds its items straight to _canvas, in this order: width dimension, height
	/// dimension, stirrup labels, then bar labels.
	/// </summary>
	internal override void DrawMeasurement()
	{
		DrawWidthMeasurement();
		DrawHeightMeasurement();
		WriteStirrupsDescription();
		WriteLongitudinalDescriptions();
	}
	protected override ConcreteShape GetConcreteShape()
	{
		return ConcreteShapeBuilder.NewBuilder()
			.SetStartPoint(XYCoordinateToCanvasPoint(0, 0))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(0, Height))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(Width, Height))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(Width, 0))
			.Build();
	}

	/// <summary>
	/// The corner points go through the rotated conversion, and the shape also gets a
	/// RotateTransform by the same angle about the canvas point of the figure centre.
	/// </summary>
	protected override ConcreteShape GetConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation)
	{
		ConcreteShape concreteShape = ConcreteShapeBuilder.NewBuilder()
			.SetStartPoint(RotatedXYCoordinateToCanvasPoint(0, 0, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(0, Height, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(Width, Height, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(Width, 0, rotation))
			.Build();
		concreteShape.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2),
			YCoordinateToCanvasCoordinate(_figureHeight / 2));
		concreteShape.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));
		return concreteShape;
	}

	/// <summary>
	/// Returns two shapes: first the full unrotated rectangle filled white, then the reduced core
	/// after charring, which is rotated and carries the neutral-axis regions.
	/// </summary>
	protected override IEnumerable<ConcreteShape> GetCharredConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation, ICharredDistances charredDistances)
	{
		// A null argument or any non-rectangular ICharredDistances makes the as-cast yield null,
		// so this throws.
		ICharredDistancesRectangular charredDistanceRect = charredDistances as ICharredDistancesRectangular ?? throw new Exception("Charred distance does not match expected Type.");
		List<ConcreteShape> concreteShapes = new();
		ConcreteShape concreteShapeOriginal = ConcreteShapeBuilder.NewBuilder()
			.SetStartPoint(XYCoordinateToCanvasPoint(0, 0))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(0, Height))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(Width, Height))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(Width, 0))
			.Build();
		concreteShapeOriginal.Fill = Brushes.White;
		concreteShapes.Add(concreteShapeOriginal);

		// Each side moves inward by its own charred depth; for example Width 300 with azLeft 20
		// and azRight 30 leaves x from 20 to 270.
		ConcreteShape concreteShape = ConcreteShapeBuilder.NewBuilder()
			.SetStartPoint(RotatedXYCoordinateToCanvasPoint(Width - charredDistanceRect.azRight, 0 + charredDistanceRect.azBottom, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(Width - charredDistanceRect.azRight, Height - charredDistanceRect.azTop, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(0 + charredDistanceRect.azLeft, Height - charredDistanceRect.azTop, rotation))
			.AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(0 + charredDistanceRect.azLeft, 0 + charredDistanceRect.azBottom, rotation))
			.Build();
		concreteShape.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2),
			YCoordinateToCanvasCoordinate(_figureHeight / 2));
		concreteShape.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));
		concreteShapes.Add(concreteShape);
		return concreteShapes;
	}

	/// <summary>
	/// Each stirrup model becomes one builder call, with box limits converted to canvas coordinates
	/// and diameters to canvas lengths. If Stirrups is null or empty, no stirrups are drawn, but
	/// cut lines can still be added.
	/// </summary>
	protected override IEnumerable<Shape> GetShearReinforcement()
	{
		List<Shape> shearShapes = new();
		if (Stirrups != null && Stirrups.Any())
		{
			foreach (RectangularStirrupsDrawModel stirrupDrawModel in Stirrups)
			{
				shearShapes.AddRange(ShearReinforcementShapeBuilder.NewBuilder()
					.SetRectangularShearReinforcementShape(XCoordinateToCanvasCoordinate(stirrupDrawModel.XMin),
						XCoordinateToCanvasCoordinate(stirrupDrawModel.XMax),
						YCoordinateToCanvasCoordinate(stirrupDrawModel.YMin),
						YCoordinateToCanvasCoordinate(stirrupDrawModel.YMax),
						ConvertToCanvasDistance(stirrupDrawModel.NominalDiameter),
						ConvertToCanvasDistance(stirrupDrawModel.MandrelDiameter))
					.Build());
			}
		}

		if (ShowCutBorderLines)
			shearShapes.AddRange(GetCutBorderLines());

		return shearShapes;
	}

	private IEnumerable<Shape> GetCutBorderLines()
	{
		// Both lines run 10% of the canvas height past the y = 0 and y = Height positions, in
		// opposite directions; for example, 40 px on a 400 px canvas.
		double borderLineExtend = _canvasHeight * 0.1;
		// WPF reads the dash array in multiples of the stroke thickness, so with thickness 1 this
		// is 7 px dash, 5 gap, 1 dot, 5 gap; both lines share this one collection.
		DoubleCollection dashes = new (new[] { 7.0, 5.0, 1.0, 5.0 });
		double yStart = YCoordinateToCanvasCoordinate(0) + borderLineExtend;
		double yEnd = YCoordinateToCanvasCoordinate(Height) - borderLineExtend;
		return new List<Line>
		{
			new()
			{
				X1 = XCoordinateToCanvasCoordinate(0),
				X2 = XCoordinateToCanvasCoordinate(0),
				Y1 = yStart,
				Y2 = yEnd,
				StrokeThickness = 1,
				Stroke = Brushes.Black,
				StrokeDashArray = dashes
			},
			new()
			{
				X1 = XCoordinateToCanvasCoordinate(Width),
				X2 = XCoordinateToCanvasCoordinate(Width),
				Y1 = yStart,
				Y2 = yEnd,
				StrokeThickness = 1,
				Stroke = Brushes.Black,
				StrokeDashArray = dashes
			}
		};
	}

	/// <summary>
	/// Each bar moves by half the difference of opposite charred depths, so it stays centred on the
	/// shrunken core. For example, azTop 30 and azBottom 10 give a vertical shift of +10 model
	/// units, converted to a canvas distance.
	/// </summary>
	protected override IEnumerable<Shape> GetLongitudinalReinforcementForCharred(double neutralAxis, double rotation, ICharredDistances charredDistances)
	{
		ICharredDistancesRectangular charredDistanceRect = charredDistances as ICharredDistancesRectangular ?? throw new Exception("Charred distance does not match expected Type.");

		double yCenterSubtraheretOffset = charredDistanceRect.azTop - charredDistanceRect.azBottom;
		double xCenterSubtraheretOffset = charredDistanceRect.azLeft - charredDistanceRect.azRight;

		List<Shape> longitudinalShapes = new();
		foreach (RebarCrossSectionDrawModel longitudinalRebar in LongitudinalRebars)
		{
			// The bar's YCoordinate is converted as Height minus y.
			Point canvasPoint = XYCoordinateToCanvasPoint(longitudinalRebar.XCoordinate, Height - longitudinalRebar.YCoordinate);
			longitudinalShapes.Add(RebarCrossSectionShapeBuilder.NewBuilder()
				.SetMakeTransparent(longitudinalRebar.RebarIsNotInUse == true)
				.SetCrossSection(new Point(canvasPoint.X + ConvertToCanvasDistance(xCenterSubtraheretOffset / 2), canvasPoint.Y + ConvertToCanvasDistance(yCenterSubtraheretOffset / 2)), ConvertToCanvasDistance(longitudinalRebar.Diameter))
				.Build());
		}
		return longitudinalShapes.AsReadOnly();
	}

	/// <summary>
	/// A positive depth gives a band from the canvas top that is the converted depth tall. A
	/// negative depth starts that far above the converted Height mark; for example, 250 px with -50
	/// px starts at 200. Zero gives an empty Rect. bigWidth is the canvas width plus its height, so
	/// the band is at least as wide as the canvas.
	/// </summary>
	protected override Rect GetNeutralAxisRect(double neutralAxis)
	{
		double bigWidth = _canvas.ActualHeight + _canvas.ActualWidth;

		if (neutralAxis > 0)
			return new Rect(0, 0, bigWidth, ConvertToCanvasDistance(neutralAxis));
		if (neutralAxis < 0)
		{
			double canvasHeight = ConvertToCanvasDistance(Height);
			return new Rect(0, canvasHeight + ConvertToCanvasDistance(neutralAxis), bigWidth, bigWidth);
		}
		return new Rect(0, 0, 0, 0);
	}

	/// <summary>
	/// Skipped when there are no stirrups. The label sits 4 px right of the first stirrup's XMin at
	/// mid-height; "n0" rounds to a whole number with culture grouping, so 512.7 becomes "513°C".
	/// </summary>
	protected override void GetStirrupHeatText(double stirrupTemperature)
	{
		if (Stirrups == null || !Stirrups.Any())
			return;
		new MeasurementsTextModel(_canvas, XCoordinateToCanvasCoordinate(Stirrups.First().XMin) + 4, YCoordinateToCanvasCoordinate(Height / 2), HorizontalAlignment.Left, VerticalAlignment.Center,
			stirrupTemperature.ToString("n0") + "°C", 14);
	}

	private void DrawWidthMeasurement()
	{
		if (SuppressWidthMeasurement)
			return;
		// The dimension line is moved 8 px off the y = Height edge, and its text is Width
		// formatted by UnitService.
		Point xMeasurementPoint1 = XYCoordinateToCanvasPoint(0, Height);
		Point xMeasurementPoint2 = XYCoordinateToCanvasPoint(Width, Height);
		xMeasurementPoint1.Y -= 8;
		xMeasurementPoint2.Y -= 8;

		MeasurementsShapeBuilder.NewBuilder()
			.SetStartPoint(xMeasurementPoint1)
			.SetEndPoint(xMeasurementPoint2).SetText(UnitService.GeometryConverter.GetDisplayString(Width))
			.Build().AddThisShapeToCanvas(_canvas);
	}

	private void DrawHeightMeasurement()
	{
		// Moving X down by 8 puts the height dimension 8 px left of the x = 0 face.
		Point yMeasurementPoint1 = XYCoordinateToCanvasPoint(0, 0);
		Point yMeasurementPoint2 = XYCoordinateToCanvasPoint(0, Height);
		yMeasurementPoint1.X -= 8;
		yMeasurementPoint2.X -= 8;

		MeasurementsShapeBuilder.NewBuilder()
			.SetStartPoint(yMeasurementPoint1)
			.SetEndPoint(yMeasurementPoint2)
			.SetText(UnitService.GeometryConverter.GetDisplayString(Height)).Build().AddThisShapeToCanvas(_canvas);
	}
	private void WriteStirrupsDescription()
	{
		if (Stirrups == null || !Stirrups.Any())
			return;

		double extraYOffset = 0;
		// DistinctBy keeps the first model for each Description, and each label goes 12 px lower;
		// three distinct texts sit 4, 16 and 28 px past the y = 0 position.
		foreach (RectangularStirrupsDrawModel item in Stirrups.DistinctBy(item2 => item2.Description))
		{
			new MeasurementsTextModel(_canvas, XCoordinateToCanvasCoordinate(Width / 2), YCoordinateToCanvasCoordinate(0) + 4 + extraYOffset, HorizontalAlignment.Center,
				VerticalAlignment.Top,
				item.Description, 14);
			extraYOffset += 12;
		}
	}

	private void WriteLongitudinalDescriptions()
	{
		// LongitudinalDescriptions must not be null here. Each text is left-aligned just right of
		// the x = Width face, and its YCoordinate is measured from mid-height (Height / 2).
		foreach (LongitudinalRebarDescriptionDrawModel description in LongitudinalDescriptions)
		{
			new MeasurementsTextModel(_canvas, XCoordinateToCanvasCoordinate(Width) + 0, YCoordinateToCanvasCoordinate(Height / 2 + description.YCoordinate),
				HorizontalAlignment.Left,
				VerticalAlignment.Center,
				description.Description, 15);
		}
	}
}
