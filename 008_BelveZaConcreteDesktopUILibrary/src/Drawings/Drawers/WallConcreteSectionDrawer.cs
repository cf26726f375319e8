/*
 * Draws a wall strip as a Width-by-Thickness rectangle for the shared ConcreteSectionDrawer
 * pipeline, with x along the width and y through the thickness. The outline overrides give the
 * base drawer one of three things: a plain shape, a shape rotated about the figure centre with
 * neutral-axis regions, or an unrotated white backdrop plus a rectangle reduced by charred depths.
 * GetShearReinforcement draws two horizontal lines beside each bar row and dashed vertical lines
 * at both ends of the strip. DrawMeasurement adds the width and thickness dimensions and places
 * the bar descriptions to the right of the strip.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Services;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using Line = System.Windows.Shapes.Line;
using Shape = System.Windows.Shapes.Shape;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers
{
    internal class WallConcreteSectionDrawer : ConcreteSectionDrawer
    {
        /// <summary>
        /// Thickness and width go both to the base drawer and into this class's own properties,
        /// which the outline and measurement code read.
        /// </summary>
        internal WallConcreteSectionDrawer(Canvas canvas, double thickness, double width, IEnumerable<RebarCrossSectionDrawModel> crossSections,
            IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalDescriptions):base(canvas,thickness,width)
        {
            Thickness = thickness;
            Width = width;
            LongitudinalRebars = crossSections;
            LongitudinalDescriptions = longitudinalDescriptions;
        }

        internal double Thickness { get; }
        internal double Width { get; }
        internal IEnumerable<LongitudinalRebarDescriptionDrawModel> LongitudinalDescriptions { get; }
        /// <summary>
        /// When set, the end lines use a fine dotted pattern instead of dash-dot.
        /// </summary>
        internal bool ShowSmallBorderLines { get; set; }

        /// <summary>
        /// The steps run in order: width dimension, thickness dimension, stirrup text, then bar
        /// descriptions.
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
            // The outline runs from the origin along the thickness, across the width and back,
            // giving four corner points.
            return ConcreteShapeBuilder.NewBuilder()
                .SetStartPoint(XYCoordinateToCanvasPoint(0, 0))
                .AddStraitLineTo(XYCoordinateToCanvasPoint(0, Thickness))
                .AddStraitLineTo(XYCoordinateToCanvasPoint(Width, Thickness))
                .AddStraitLineTo(XYCoordinateToCanvasPoint(Width, 0))
                .Build();
        }

        protected override ConcreteShape GetConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation)
        {
            var shape = ConcreteShapeBuilder.NewBuilder()
                .SetStartPoint(RotatedXYCoordinateToCanvasPoint(0, 0, rotation))
                .AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(0, Thickness, rotation))
                .AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(Width, Thickness, rotation))
                .AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(Width, 0, rotation))
                .Build();

            // WPF RotateTransform takes degrees and turns the shape about the figure centre
            // converted to canvas coordinates. Without that centre it would turn about the shape's
            // own origin.
            shape.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2),
                YCoordinateToCanvasCoordinate(_figureHeight / 2));

            // Both neutral-axis regions come from GetNeutralAxisRect, once for neutralAxis and
            // once for lambdaNeutralAxis.
            shape.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));

            return shape;
        }

        protected override IEnumerable<ConcreteShape> GetCharredConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation, ICharredDistances charredDistances)
        {
            // Only rectangular charred distances are accepted; any other type, or null, throws.
            var charredDistance = charredDistances as ICharredDistancesRectangular
                                                ?? throw new Exception("Charred distance does not match expected Type.");

            var charredShape = new List<ConcreteShape>();

            //Shadow shape
            var shape0 = ConcreteShapeBuilder.NewBuilder()
                .SetStartPoint(XYCoordinateToCanvasPoint(0, 0))
                .AddStraitLineTo(XYCoordinateToCanvasPoint(0, Thickness))
                .AddStraitLineTo(XYCoordinateToCanvasPoint(Width, Thickness))
                .AddStraitLineTo(XYCoordinateToCanvasPoint(Width, 0))
                .Build();
            // The full, unrotated outline filled white is added to the list before the reduced
            // section.
            shape0.Fill = Brushes.White;
            charredShape.Add(shape0);
            
            //Main concrete shape
            var shape = ConcreteShapeBuilder.NewBuilder()
                .SetStartPoint(RotatedXYCoordinateToCanvasPoint(0+charredDistance.azRight, 0+charredDistance.azBottom, rotation))
                .AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(0+charredDistance.azRight, Thickness-charredDistance.azTop, rotation))
                .AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(Width-charredDistance.azLeft, Thickness-charredDistance.azTop, rotation))
                .AddStraitLineTo(RotatedXYCoordinateToCanvasPoint(Width-charredDistance.azLeft, 0+charredDistance.azBottom, rotation))
                .Build();

            shape.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2),
                YCoordinateToCanvasCoordinate(_figureHeight / 2));

            shape.SetNeutralAxisAt(GetNeutralAxisRect(neutralAxis), GetNeutralAxisRect(lambdaNeutralAxis));
            charredShape.Add(shape);
            
            return charredShape;
        }

        protected override IEnumerable<Shape> GetShearReinforcement()
        {
            var shapes = new List<Shape>();
            // Bars sharing a YCoordinate form one row and get a single pair of lines.
            var longitudinalRebars = LongitudinalRebars.DistinctBy(x => x.YCoordinate);
            foreach (var rebar in longitudinalRebars)
            {
                // The bar's YCoordinate is mirrored through the thickness before conversion to
                // canvas space.
                double yCor = YCoordinateToCanvasCoordinate(Thickness - rebar.YCoordinate);
                double diameterCanvas = ConvertToCanvasDistance(rebar.Diameter / 2d);
                
                // Rows whose canvas y exceeds that of the figure's mid-height get a negative
                // offset. As a result, both lines of every row lie on the side facing the middle
                // of the figure.
                if(yCor>YCoordinateToCanvasCoordinate(_figureHeight/2)) diameterCanvas = -ConvertToCanvasDistance(rebar.Diameter / 2);
                
                
                shapes.Add(new Line()
                {
                    X1 = XCoordinateToCanvasCoordinate(0),
                    X2 = XCoordinateToCanvasCoordinate(_figureWidth),
                    Y1 = yCor + diameterCanvas,
                    Y2 = yCor + diameterCanvas,
                    StrokeThickness = 1,
                    Stroke = Brushes.Black,
                });
                // The second line sits three radii from the row: a bar of diameter 16 gives lines
                // at 8 and 24, scaled to the canvas, from its centre.
                shapes.Add(new Line()
                {
                    X1 = XCoordinateToCanvasCoordinate(0),
                    X2 = XCoordinateToCanvasCoordinate(_figureWidth),
                    Y1 = yCor + diameterCanvas*3,
                    Y2 = yCor + diameterCanvas*3,
                    StrokeThickness = 1,
                    Stroke = Brushes.Black,
                });

                
            }

            // The end lines stop 10% of the canvas height short of the figure's top and bottom.
            var edgeDistance = _canvasHeight * 0.1;
            var dashes = new DoubleCollection([7, 5, 1, 5]);
            if (ShowSmallBorderLines)
                dashes = new DoubleCollection([1, 2]);

            shapes.Add(new Line()
            {
                X1 = XCoordinateToCanvasCoordinate(0),
                X2 = XCoordinateToCanvasCoordinate(0),
                Y1 = YCoordinateToCanvasCoordinate(0) + edgeDistance,
                Y2 = YCoordinateToCanvasCoordinate(_figureHeight) - edgeDistance,
                StrokeThickness = 1,
                Stroke = Brushes.Black,
                StrokeDashArray = dashes
            });
            shapes.Add(new Line()
            {
                X1 = XCoordinateToCanvasCoordinate(_figureWidth),
                X2 = XCoordinateToCanvasCoordinate(_figureWidth),
                Y1 = YCoordinateToCanvasCoordinate(0) + edgeDistance,
                Y2 = YCoordinateToCanvasCoordinate(_figureHeight) - edgeDistance,
                StrokeThickness = 1,
                Stroke = Brushes.Black,
                StrokeDashArray = dashes
            });
            
            return shapes;
        }

        protected override Rect GetNeutralAxisRect(double neutralAxis)
        {
            // The rectangle's width is the canvas width plus height, so it reaches across the
            // canvas. A positive depth is measured from the top and a negative one up from the
            // thickness: with Thickness 200 and neutralAxis −50, the region starts at the canvas
            // distance of 150 and runs on. Zero gives an empty rectangle.
            var size = _canvas.ActualHeight + _canvas.ActualWidth;
            if (neutralAxis > 0)
                return new Rect(0, 0, size, ConvertToCanvasDistance(neutralAxis));
            if (neutralAxis < 0)
            {
                var middle = ConvertToCanvasDistance(Thickness);
                return new Rect(0, middle + ConvertToCanvasDistance(neutralAxis), size, size);
            }

            return new Rect(0, 0, 0, 0);
        }

        protected override void GetStirrupHeatText(double stirrupTemperature)
        {
        }

        private void DrawWidthMeasurement()
        {
            var start = XYCoordinateToCanvasPoint(0, Thickness);
            var end = XYCoordinateToCanvasPoint(Width, Thickness);
            // The dimension is offset 8 canvas units in negative y from the edge at y = Thickness,
            // so it is not drawn on the outline.
            start.Y -= 8;
            end.Y -= 8;

            MeasurementsShapeBuilder.NewBuilder()
                .SetStartPoint(start)
                .SetEndPoint(end)
                .SetText(UnitService.GeometryConverter.GetDisplayString(Width, true))
                .Build()
                .AddThisShapeToCanvas(_canvas);
        }
        
        private void DrawHeightMeasurement()
        {
            var start = XYCoordinateToCanvasPoint(0, 0);
            var end = XYCoordinateToCanvasPoint(0, Thickness);
            // The thickness dimension is likewise moved 8 canvas units left of the x = 0 edge.
            start.X -= 8;
            end.X -= 8;

            MeasurementsShapeBuilder.NewBuilder()
                .SetStartPoint(start)
                .SetEndPoint(end)
                .SetText(UnitService.GeometryConverter.GetDisplayString(Thickness, true))
                .Build()
                .AddThisShapeToCanvas(_canvas);
        }
        
        private void WriteStirrupsDescription()
        {
        }

        private void WriteLongitudinalDescriptions()
        {
            // Each description is placed 4 units right of the strip's far edge, at mid-thickness
            // plus its own YCoordinate, left-aligned and vertically centred.
            foreach (var longitudinalDescription in LongitudinalDescriptions)
            {
                new MeasurementsTextModel(_canvas, XCoordinateToCanvasCoordinate(Width) + 4,
                    YCoordinateToCanvasCoordinate((Thickness / 2) + longitudinalDescription.YCoordinate), HorizontalAlignment.Left, VerticalAlignment.Center,
                    longitudinalDescription.Description, 14);
            }
        }
    }
}
