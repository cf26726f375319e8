/*
 * Draws a circular concrete cross-section on a WPF canvas by supplying the circle-specific
 * geometry to the shared drawing pipeline of ConcreteSectionDrawer. The diameter is passed as both
 * figure height and width, so the section sits in a square box whose centre is the rotation and
 * scaling centre. The outline, the optional circular stirrup, the neutral-axis rectangles and a
 * reduced circle for charred sections are all built in figure units and turned into canvas points
 * through the base-class mapping. The measurement pass adds a diameter dimension above the circle
 * and a description line below it.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using Shape = System.Windows.Shapes.Shape;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

internal class CircularConcreteSectionDrawer : ConcreteSectionDrawer
{
    /// <summary>
    /// The diameter fills both base size arguments, so scaling fits a diameter-by-diameter square;
    /// a null stirrups model means no stirrup is drawn and none is mentioned in the description.
    /// </summary>
    internal CircularConcreteSectionDrawer(Canvas canvas,
                                           double diameter,
                                           IEnumerable<RebarCrossSectionDrawModel> crossSections,
                                           CircularStirrupsDrawModel? stirrups,
                                           string longitudinalDescriptions) : base(canvas, diameter, diameter)
    {
        Diameter = diameter;
        // LongitudinalRebars is init-only on the base class, which is why it is assigned here
        // rather than passed to the base constructor.
        LongitudinalRebars = crossSections;
        Stirrups = stirrups;
        LongitudinalDescriptions = longitudinalDescriptions;
    }

    internal double Diameter { get; }
    internal CircularStirrupsDrawModel? Stirrups { get; }
    internal string LongitudinalDescriptions { get; }

    /// <summary>
    /// The dimension line is drawn before the description text; the two calls do not depend on each
    /// other's output.
    /// </summary>
    internal override void DrawMeasurement()
    {
        DrawDiameterMeasurement();
        WriteStirrupsAndLongitudinalDescription();
    }

    /// <summary>
    /// Two semicircular arcs of radius D/2 between the left and right ends of the horizontal
    /// diameter close a full circle; with D = 400 the path runs from (0, 200) to (400, 200) and
    /// back.
    /// </summary>
    protected override ConcreteShape GetConcreteShape()
    {
        var concreteShape = ConcreteShapeBuilder.NewBuilder()
                                                .SetStartPoint(XYCoordinateToCanvasPoint(0, Diameter / 2))
                                                .AddArcTo(XYCoordinateToCanvasPoint(Diameter, Diameter / 2), Diameter / 2)
                                                .AddArcTo(XYCoordinateToCanvasPoint(0, Diameter / 2), Diameter / 2).Build();
        return concreteShape;
    }

    /// <summary>
    /// The arc end points are rotated about the figure centre and the whole shape also gets a
    /// RotateTransform about the canvas point of that centre; the neutral-axis rectangles are then
    /// attached for both the neutral axis and the lambda-scaled depth.
    /// </summary>
    protected override ConcreteShape GetConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation)
    {
        var concreteShape = ConcreteShapeBuilder.NewBuilder().SetStartPoint(RotatedXYCoordinateToCanvasPoint(0, Diameter / 2, rotation))
                                                .AddArcTo(RotatedXYCoordinateToCanvasPoint(Diameter, Diameter / 2, rotation), Diameter / 2)
                                                .AddArcTo(RotatedXYCoordinateToCanvasPoint(0, Diameter / 2, rotation), Diameter / 2).Build();
        concreteShape.RenderTransform = new RotateTransform(rotation,
                                                            XCoordinateToCanvasCoordinate(_figureWidth / 2),
                                                            YCoordinateToCanvasCoordinate(_figureHeight / 2));
        concreteShape.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));
        return concreteShape;
    }

    /// <summary>
    /// Returns two shapes in drawing order: the full section filled white first, then the reduced
    /// section on top, so the charred ring shows as white around the remaining concrete.
    /// </summary>
    protected override IEnumerable<ConcreteShape>
        GetCharredConcreteShape(double neutralAxis, double
                                    lambdaNeutralAxis,
                                double rotation,
                                ICharredDistances charredDistances)
    {
        var concreteShapes = new List<ConcreteShape>();
        // Only the rectangular charred-distance variant is accepted; any other ICharredDistances
        // implementation throws.
        var charredDistancesRect = charredDistances as ICharredDistancesRectangular ??
                                   throw new Exception("Charred distance does not match expected Type.");
        var lostConcrete = GetConcreteShape(neutralAxis, lambdaNeutralAxis, rotation);
        lostConcrete.Fill = Brushes.White;
        concreteShapes.Add(lostConcrete);
        // The largest of the four side distances is used as a uniform reduction of the radius,
        // because a circle can only shrink concentrically here.
        var left = new List<double> { charredDistancesRect.azLeft, charredDistancesRect.azTop, charredDistancesRect.azRight, charredDistancesRect.azBottom }.Max();
        // Reduced radius; e.g. D = 400 with distances 20, 30, 25 and 10 gives left = 30 and a
        // radius of 170, so the arcs run from x = 30 to x = 370 at y = 200, the same centre as the
        // full circle.
        var xShape = Diameter / 2 - left;
        var newConcreteShape = ConcreteShapeBuilder.NewBuilder().SetStartPoint(RotatedXYCoordinateToCanvasPoint(0 + left, xShape + left, rotation))
                                                   .AddArcTo(RotatedXYCoordinateToCanvasPoint(xShape * 2 + left, xShape + left, rotation), xShape)
                                                   .AddArcTo(RotatedXYCoordinateToCanvasPoint(0 + left, xShape + left, rotation), xShape).Build();
        newConcreteShape.RenderTransform = new RotateTransform(rotation,
                                                               XCoordinateToCanvasCoordinate(_figureWidth / 2),
                                                               YCoordinateToCanvasCoordinate(_figureHeight / 2));
        newConcreteShape.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));
        concreteShapes.Add(newConcreteShape);
        return concreteShapes;
    }

    protected override IEnumerable<Shape> GetShearReinforcement()
    {
        // Without stirrups an empty list is returned so the base-class loops add nothing.
        if (Stirrups == null) return new List<Shape>();
        return ShearReinforcementShapeBuilder.NewBuilder().SetCircularShearReinforcementShape(XCoordinateToCanvasCoordinate(Diameter / 2),
                                                                                              YCoordinateToCanvasCoordinate(Diameter / 2),
                                                                                              ConvertToCanvasDistance(Stirrups.NominalDiameter),
                                                                                              ConvertToCanvasDistance(Stirrups.OuterDiameter)).Build();
    }

    /// <summary>
    /// Builds the rectangle attached as the neutral-axis region, in canvas units; its length is the
    /// sum of the canvas sides so it stays wide enough whatever the rotation.
    /// </summary>
    protected override Rect GetNeutralAxisRect(double neutralAxis)
    {
        var length = _canvas.ActualHeight + _canvas.ActualWidth;
        // A positive depth gives a band from the top edge down to the scaled depth.
        if (neutralAxis > 0) return new Rect(0, 0, length, ConvertToCanvasDistance(neutralAxis));
        // A negative depth is measured from the opposite side: with a canvas diameter of 600 and a
        // scaled depth of -150 the band starts at 450 and runs on.
        if (neutralAxis < 0)
        {
            var diameterCanvas = ConvertToCanvasDistance(Diameter);
            return new Rect(0, diameterCanvas + ConvertToCanvasDistance(neutralAxis), length, length);
        }
        // Zero depth yields an empty rectangle.
        return new Rect(0, 0, 0, 0);
    }

    /// <summary>
    /// The label is placed 4 px to the right of the canvas x of the stirrup nominal diameter, at
    /// mid-height of the section, rounded to whole degrees by the "n0" format.
    /// </summary>
    protected override void GetStirrupHeatText(double stirrupTemperature)
    {
        if (Stirrups == null) return;
        new MeasurementsTextModel(_canvas,
                                  XCoordinateToCanvasCoordinate(Stirrups.NominalDiameter) + 4,
                                  YCoordinateToCanvasCoordinate(Diameter / 2),
                                  HorizontalAlignment.Left,
                                  VerticalAlignment.Center,
                                  stirrupTemperature.ToString("n0") + "°C",
                                  14);
    }

    private void DrawDiameterMeasurement()
    {
        var start = XYCoordinateToCanvasPoint(0, Diameter);
        var end = XYCoordinateToCanvasPoint(Diameter, Diameter);
        start.Y -= 8;
        end.Y -= 8;
        MeasurementsShapeBuilder.NewBuilder().SetStartPoint(start).SetEndPoint(end).SetText(UnitService.GeometryConverter.GetDisplayString(Diameter)).Build()
                                .AddThisShapeToCanvas(_canvas);
    }

    private void WriteStirrupsAndLongitudinalDescription()
    {
        var description = LongitudinalDescriptions;
        // When stirrups exist their description comes first, joined to the longitudinal text by "
        // - ".
        if (Stirrups != null) description = Stirrups.Description + " - " + description;
        // Figure y = 0 is the bottom of the box, so the text is centred 4 px below the circle.
        new MeasurementsTextModel(_canvas,
                                  XCoordinateToCanvasCoordinate(Diameter / 2),
                                  YCoordinateToCanvasCoordinate(0) + 4,
                                  HorizontalAlignment.Center,
                                  VerticalAlignment.Top,
                                  description,
                                  14);
    }
}
