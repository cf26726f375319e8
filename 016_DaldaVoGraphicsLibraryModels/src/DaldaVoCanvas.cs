/*
 * Draws a vertical column diagram, with its loads, supports, reactions, imperfections and
 * sectional-force curves, onto a WPF Canvas from a list of inputs added one at a time. Callers
 * queue inputs with Add and then call UpdateCanvas or UpdateMeasureLineCanvas. Either call first
 * clears all children, then sets the Y extents from the queued inputs, maps each input to canvas
 * pixels and adds shapes. At the end it empties the input list, so every redraw needs the inputs
 * added again. Extras such as watermarks, titles and width fitting act on the children already
 * present, so they must run after the update.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DaldaVo.Graphics.Library.Extensions;
using DaldaVo.Graphics.Library.Helpers;
using DaldaVo.Graphics.Library.Models.Imperfections.Shapes;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Graphics.Library.Models.Loads;
using DaldaVo.Graphics.Library.Models.Reaction;
using DaldaVo.Graphics.Library.Models.Reaction.Shapes;
using DaldaVo.Graphics.Library.Models.SectionalForces.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.SupportsFactories;
using BelveZa.Library.Extensions;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using SectionalForce = BelveZa.Library.Models.SectionalForce;
using Shape = System.Windows.Shapes.Shape;
using DaldaVo.Graphics.Library.Enums;
using System.Windows.Input;

namespace DaldaVo.Graphics.Library.Models;

public class DaldaVoCanvas : Canvas
{
    /// <summary>
    /// Fraction of the canvas size kept as margin. It is used for the top and bottom Y margins, for
    /// the X offset and for the position of the top circle. RemoveTopBottomMargin lowers it for
    /// good, and the change shows from the next update onwards.
    /// </summary>
    private double _topBottomMargin { get; set; } = 0.2;

    /// <summary>
    /// The extents below are recomputed from DataInputs by UpdateMaxMin at the start of each
    /// update. Every coordinate mapping reads them, so they must be set before anything is drawn.
    /// </summary>
    private double XMin { get; set; } = 0;

    private double XMax { get; set; } = 0;

    private double YMin { get; set; } = 0;

    private double YMax { get; set; } = 0;

    /// <summary>
    /// Queued inputs of mixed kinds. The typed views below filter this list with OfType, and each
    /// access builds a fresh list.
    /// </summary>
    private List<IDataInput> DataInputs { get; } = [];

    public DaldaVoCanvas()
    {
        // Every mouse move over the canvas is turned into a column Y value and reported through
        // MouseYPositionEvent.
        MouseMove += GetMouseYCoordinate_MouseMove;
    }

    /// <summary>
    /// Raised with the converted Y value as the sender argument, not the canvas. The mouse event
    /// args are passed as the second argument.
    /// </summary>
    public event EventHandler<EventArgs> MouseYPositionEvent;


    private List<SupportInput> Supports => DataInputs.OfType<SupportInput>().ToList();
    private List<PointLoadInput> PointLoads => DataInputs.OfType<PointLoadInput>().ToList();
    private List<MomentLoadInput> MomentLoads => DataInputs.OfType<MomentLoadInput>().ToList();
    private List<DistributedLoadInput> DistributedLoads => DataInputs.OfType<DistributedLoadInput>().ToList();
    /// <summary>
    /// First() throws when no column element was queued. The two properties below use
    /// FirstOrDefault, so a missing sectional force or imperfection input gives null instead.
    /// </summary>
    private ColumnElementInput ColumnElement => DataInputs.OfType<ColumnElementInput>().First();
    private SectionalForceInput SectionalForce => DataInputs.OfType<SectionalForceInput>().FirstOrDefault();
    private ImperfectionsInput Imperfections => DataInputs.OfType<ImperfectionsInput>().FirstOrDefault();
    private List<ReactionInput> Reactions => DataInputs.OfType<ReactionInput>().ToList();


    public void Add(IDataInput dataInput)
    {
        // Null inputs are dropped, so they never reach the Min/Max queries in UpdateMaxMin.
        if (dataInput != null)
        {
            DataInputs.Add(dataInput);
        }
    }

    /// <summary>
    /// Positions scale from ActualWidth and ActualHeight, so the canvas should be laid out before
    /// this runs. With zero height, every Y maps to 0. At least one input must be queued, because
    /// UpdateMaxMin takes Min and Max over the list and those throw on an empty sequence.
    /// </summary>
    public void UpdateCanvas(bool drawHorizontalLines = false,
        bool drawSelfWeightLine = false,
        UnitConverter<ForcePerUnitLength> distributedForceConverter = null,
        UnitConverter<Force> forceConverter = null,
        UnitConverter<BendingMoment> bendingMomentConverter = null)
    {
        // Removes everything drawn before, including watermarks and titles. Those must therefore
        // be added again after each update.
        Children.Clear();
        UpdateMaxMin();


        // The order of these calls sets the drawing order, because later children paint over
        // earlier ones. Supports must come before reactions, since DrawReactionsToCanvas finds its
        // SupportShape among the children already added.
        DrawImperfectionsToCanvas();
        DrawColumnLine();
        DrawSupportsToCanvas();
        DrawDistributedLoadsToCanvas(distributedForceConverter);
        DrawMomentLoadsToCanvas(bendingMomentConverter);
        DrawSectionalForceToCanvas(drawHorizontalLines);
        DrawPointLoadsToCanvas(forceConverter);
        DrawReactionsToCanvas();

        if (drawSelfWeightLine)
            DrawSelfWeightLine();

        // Runs after every text has been added, so that labels sharing a Top value can be spread
        // apart together.
        CleanTextBlock();
        // Empties the queue, so the next update starts only from newly added inputs.
        ClearProperties();
    }

    public void ClearProperties()
    {
        DataInputs.Clear();
    }

    public void AddWaterMarks(string text)
    {
        DrawWaterMarks(text);
    }

    public void AddSmallWaterMarks(string text)
    {
        DrawSmallWaterMarks(text);
    }

    public void AddForceDescription(string text)
    {
        DrawTopCircleText(text);
    }

    /// <summary>
    /// Draws only the column line, the tick marks with their values and an x label. The converter
    /// formats every tick label, so it has to be supplied.
    /// </summary>
    public void UpdateMeasureLineCanvas(UnitConverter<Lenght> converter, bool showUnit = false, double fontsize = 14)
    {
        Children.Clear();

        // When the inputs lack a column element or fewer than two distinct heights exist, nothing
        // is drawn. The queue is still cleared below.
        if (IsCanvasValid())
        {
            UpdateMaxMin();
            DrawColumnLine();
            DrawMeasureLine(fontsize, converter, showUnit);
            WriteMeasureXText(fontsize);
        }

        ClearProperties();
    }

    public void AddTitle(string text)
    {
        WriteTitleText(text);
    }

    public void RemoveTopBottomMargin()
    {
        _topBottomMargin = 0.13;
    }
    /// <summary>
    /// Shifts every element so the leftmost one sits 10 px from the left edge, then shrinks Width
    /// to the rightmost content. Each call adds another translation on top of the existing
    /// RenderTransform.
    /// </summary>
    public void FitWidth()
    {
        var tbs = Children.OfType<FrameworkElement>().ToList();
        // Elements placed by their own geometry, such as Lines, have no Left value and give NaN,
        // so they are excluded here.
        var lefts = tbs.Select(item => Canvas.GetLeft(item)).Where(item => !double.IsNaN(item));
        // Example with a centre line at 200 and Left values {150, 260}: xcommom = min(150, 185) =
        // 150, so every element moves by −140.
        var xcommom = GetXCenterLine() - 15;
        if (lefts.Any()) xcommom = Math.Min(lefts.Min(), xcommom);

        foreach (var tb in tbs)
        {
            var transf = new TransformGroup();
            // The existing transform is kept inside the group so earlier offsets still apply.
            // Canvas.GetLeft is not changed by the translation, so the Width arithmetic below
            // still works in the unshifted frame.
            transf.Children.Add(tb.RenderTransform);
            transf.Children.Add(new TranslateTransform() { X = -xcommom + 10 });
            tb.RenderTransform = transf;
        }

        var itemToCheck = tbs.MaxBy(item => Canvas.GetLeft(item));
        var lastLeft = Canvas.GetLeft(itemToCheck);
        // Only a TextBlock adds its measured width. Continuing the example, a text at 260 that is
        // 40 px wide gives lastLeft 300 and Width 300 − 150 + 15 = 165.
        if (itemToCheck is TextBlock tb1) lastLeft += tb1.MeasureString().Width;

        // Falls back to 30 px right of the centre line when the rightmost Left is missing or lies
        // left of the column.
        if (lastLeft < GetXCenterLine() || double.IsNaN(lastLeft)) lastLeft = GetXCenterLine() + 30;
        Width = lastLeft - xcommom + 15;
        UpdateLayout();
    }

    /// <summary>
    /// Fits a measurement-line canvas. Everything moves left by centre − 6, so the ticks drawn at
    /// centre − 5 end up 1 px from the edge. The width is then taken from the longest label.
    /// </summary>
    public void MeasurementLineFitWidth()
    {
        var items = Children.OfType<FrameworkElement>();
        var xMove = GetXCenterLine() - 6;

        foreach (var item in items)
        {
            var transf = new TransformGroup();
            transf.Children.Add(item.RenderTransform);
            transf.Children.Add(new TranslateTransform() { X = -xMove });
            item.RenderTransform = transf;
        }

        var itemToCheck = Children.OfType<TextBlock>().MaxBy(item => item.Text.Length);
        // With no TextBlock, an empty one is measured at Left 0. The sum is then below the centre,
        // and the fallback on the next line applies.
        var lefts = (itemToCheck == null ? 0 : Canvas.GetLeft(itemToCheck)) + (itemToCheck ?? new TextBlock()).MeasureString().Width;
        if (lefts < GetXCenterLine()) lefts = GetXCenterLine() + 15;
        // Example with centre 200: xMove is 194. A label at Left 210 that is 30 px wide gives
        // Width 240 − 194 + 1 = 47.
        Width = lefts - xMove + 1;
        UpdateLayout();
    }


    /// <summary>
    /// The extents span all queued inputs of every kind, so a load beyond the column ends still
    /// widens the drawing range.
    /// </summary>
    private void UpdateMaxMin()
    {
        XMin = DataInputs.Min(item => item.GetXMin());
        XMax = DataInputs.Max(item => item.GetXMax());
        YMin = DataInputs.Min(item => item.GetYMin());
        YMax = DataInputs.Max(item => item.GetYMax());
    }

    /// <summary>
    /// Spreads TextBlocks that share the same Top so they stack instead of overlapping. TextBlocks
    /// with no Top all carry the NaN key, and double equality groups them together too.
    /// </summary>
    private void CleanTextBlock()
    {
        var tbs = Children.OfType<TextBlock>().ToList();
        var gps = tbs.GroupBy(item => Canvas.GetTop(item));
        var gpsTarget = gps.Where(x => x.Count() > 1);

        // multiple text per point
        foreach (var gp in gpsTarget)
        {
            var fontsize = gp.Max(x => x.FontSize);
            var elementQuantity = gp.Count();
            for (var i = 0; i < elementQuantity; i++)
            {
                var tb = gp.ElementAt(i);
                // k centres the stack on the shared Top. For 3 texts, k is 1, 0 and −1, which
                // moves them by −fs, 0 and +fs. For 2 texts, k is 0.5 and −0.5, which gives ±half
                // a line. The largest font size in the group sets the step.
                var k = elementQuantity / 2d - i - 0.5;
                var transf = new TransformGroup();
                transf.Children.Add(tb.RenderTransform);
                transf.Children.Add(new TranslateTransform() { Y = -k * fontsize });
                tb.RenderTransform = transf;
            }
        }
    }

    private Coordinate CoordinateToCanvasCoordinate(Coordinate coordinate)
    {
        return CoordinateToCanvasCoordinate(coordinate.X, coordinate.Y);
    }

    /// <summary>
    ///     Convert decimal Coordinate to Coordinate at the canvas
    /// </summary>
    private Coordinate CoordinateToCanvasCoordinate(double x, double y)
    {
        var xcanvas = XCoordinateToCanvasCoordinate(x);
        var ycanvas = YCoordinateToCanvasCoordinate(y);
        return new Coordinate(xcanvas, ycanvas);
    }

    private Coordinate CoordinateToCanvasCoordinateInCenterline(double y)
    {
        var xcanvas = GetXCenterLine();
        var ycanvas = YCoordinateToCanvasCoordinate(y);
        return new Coordinate(xcanvas, ycanvas);
    }

    /// <summary>
    /// Example with width 400, margin 0.2 and X from 0 to 2: the ratio is 200, so x = 1 maps to 200
    /// + 80 = 280. When all X values are equal, the centre line is returned instead.
    /// </summary>
    private double XCoordinateToCanvasCoordinate(double x)
    {
        var deltaXCanvas = XMax - XMin; // sepmpre positive
        if (deltaXCanvas == 0) return GetXCenterLine();

        var conversionRatio = ActualWidth / deltaXCanvas;
        var xcanvas = x * conversionRatio + ActualWidth * _topBottomMargin - XMin * conversionRatio;
        return xcanvas;
    }

    /// <summary>
    /// Larger Y values go up, because YMax maps to the top margin. Example with height 500 and
    /// margin 0.2: the margins are 100, leaving 300 px. With Y from 0 to 6 the ratio is 50, so
    /// 6→100, 3→250 and 0→400. A zero span puts everything at mid-height.
    /// </summary>
    private double YCoordinateToCanvasCoordinate(double y)
    {
        var deltaYCanvas = YMax - YMin; // sepmpre positive
        if (deltaYCanvas == 0) return ActualHeight / 2;

        var yMargin = ActualHeight * _topBottomMargin;
        var conversionRatio = (ActualHeight - yMargin * 2) / deltaYCanvas;
        var ycanvas = (YMax - y) * conversionRatio + yMargin;
        return ycanvas;
    }

    /// <summary>
    /// Inverse of the Y mapping. With the numbers above, canvas Y 250 gives 6 − (250 − 100) / 50 =
    /// 3. A zero span returns 0.
    /// </summary>
    private double CanvasCoordinateToYCoordinate(Coordinate canvasCoordinate)
    {
        var deltaYCanvas = YMax - YMin; // sepmpre positive
        if (deltaYCanvas == 0) return 0;

        var yMargin = ActualHeight * _topBottomMargin;
        var conversionRatio = (ActualHeight - yMargin * 2) / deltaYCanvas;
        var y = YMax - (canvasCoordinate.Y - yMargin) / conversionRatio;

        return y;
    }

    private double GetXCenterLine()
    {
        return ActualWidth / 2;
    }

    private void DrawSupportsToCanvas()
    {
        // Each support sits on the centre line at its height. Its hash code is stamped on the
        // shape so that DrawReactionsToCanvas can match reactions to it.
        foreach (var support in Supports)
        {
            var Location = CoordinateToCanvasCoordinateInCenterline(support.Location);
            // Start or End is chosen only by exact equality with YMin or YMax. Any other height
            // counts as Intermediate.
            var positionType = GetPositionType(support.Location);
            var extraLength = ActualHeight * 0.03;

            var supportShape = SupportsFactory.GetSupportShape(support, Location, positionType, extraLength);
            supportShape.SetSupportHashCode(support.SupportHashCode);
            Children.Add(supportShape);
        }
    }

    private void DrawPointLoadsToCanvas(UnitConverter<Force> forceConverter = null)
    {
        var pointLoadsFactory = new PointLoadsFactory(PointLoads);
        foreach (var pointLoad in PointLoads)
        {
            // The shape shifts 6 px left when the eccentricity is positive and 6 px right when it
            // is negative. It stays on the centre line when the eccentricity is null. The label
            // below uses the unshifted point.
            var location = CoordinateToCanvasCoordinateInCenterline(pointLoad.Location);

            // Ecc
            if (pointLoad.PositiveEccentricity == true)
                location = new Coordinate(location.X - 6, location.Y);
            else if (pointLoad.PositiveEccentricity == false)
                location = new Coordinate(location.X + 6, location.Y);

            var extraLength = ActualHeight * 0.03;

            var loadShapes = pointLoadsFactory.GetPointLoadShapes(pointLoad, location, extraLength);

            // Labels are added before the shapes, so the arrows paint over the text.
            if (forceConverter != null)
            {
                var precoord = CoordinateToCanvasCoordinateInCenterline(pointLoad.Location);
                var loadTexts = pointLoadsFactory.GetPointLoadText(pointLoad, precoord, extraLength, forceConverter);
                foreach (var text in loadTexts)
                {
                    Children.Add(text);
                }
            }

            foreach (var loadShape in loadShapes)
            {
                Children.Add(loadShape);
            }
        }
    }

    private void DrawMomentLoadsToCanvas(UnitConverter<BendingMoment> bendingMomentConverter = null)
    {
        var momentLoadFactory = new MomentLoadsFactory(MomentLoads);
        foreach (var momentLoad in MomentLoads)
        {
            var location = CoordinateToCanvasCoordinateInCenterline(momentLoad.Location);
            // Moment symbols use 5% of the height, while the other loads use 3%.
            var extraLength =
                ActualHeight * 0.05;
            var loadShape = momentLoadFactory.GetMomentLoadShapes(momentLoad, location, extraLength);
            if (bendingMomentConverter != null)
            {
                var precoord = CoordinateToCanvasCoordinateInCenterline(momentLoad.Location);
                var loadTexts = momentLoadFactory.GetMomentLoadText(momentLoad, precoord, extraLength, bendingMomentConverter);
                foreach (var text in loadTexts)
                {
                    Children.Add(text);
                }
            }

            // A null shape from the factory is skipped, but its label may still be drawn.
            if (loadShape != null) Children.Add(loadShape);
        }
    }

    private void DrawDistributedLoadsToCanvas(UnitConverter<ForcePerUnitLength> forceConverter = null)
    {
        var distributedLoadFactory = new DistributedLoadsFactory(DistributedLoads);
        var extraLength = ActualHeight * 0.03;
        foreach (var distributedLoad in DistributedLoads)
        {
            var locationStart = CoordinateToCanvasCoordinateInCenterline(distributedLoad.LocationStart);
            var locationEnd = CoordinateToCanvasCoordinateInCenterline(distributedLoad.LocationEnd);
            var loadShapes =
                distributedLoadFactory.GetDistributedLoadShapes(distributedLoad, locationStart, locationEnd,
                    extraLength);
            if (forceConverter != null)
            {
                // The label is anchored at the middle of the loaded span. For example, a load from
                // 2 to 6 is labelled at height 4.
                var midpoint = CoordinateToCanvasCoordinateInCenterline(distributedLoad.LocationStart + ((distributedLoad.LocationEnd - distributedLoad.LocationStart) / 2));
                var loadTexts = distributedLoadFactory.GetDistributedLoadText(distributedLoad, midpoint, extraLength, forceConverter);
                foreach (var text in loadTexts)
                {
                    Children.Add(text);
                }
            }

            foreach (var loadShape in loadShapes)
            {
                Children.Add(loadShape);
            }

        }
    }

    /// <summary>
    /// Draws the force curve between the lowest and highest sampled locations. Optional horizontal
    /// hatching and a dashed design-shear curve follow, and then the value labels.
    /// </summary>
    private void DrawSectionalForceToCanvas(bool drawHorizontalLines = false)
    {
        if (SectionalForce != null && SectionalForce.SectionalForces.Any())
        {
            var CanvasCoordinateStart = CoordinateToCanvasCoordinateInCenterline(SectionalForce.SectionalForces.Min(item => item.Location));
            var CanvasCoordinateEnd = CoordinateToCanvasCoordinateInCenterline(SectionalForce.SectionalForces.Max(item => item.Location));

            List<(double, double)> sectionalForcesPoints = [];
            foreach (var sectionalForce in SectionalForce.SectionalForces)
            {
                // Each point pairs its canvas Y with the raw value rounded to 8 decimals. The
                // shape receives values in force units, not pixels.
                sectionalForcesPoints.Add((YCoordinateToCanvasCoordinate(sectionalForce.Location), Math.Round(sectionalForce.Value, 8)));
            }

            var sectionalForcesShape = new SectionalForcesShape(CanvasCoordinateStart, CanvasCoordinateEnd, sectionalForcesPoints, SectionalForce.IsPositiveRightWards);

            Children.Add(sectionalForcesShape);


            if (drawHorizontalLines)
            {
                var sectionalForceHorizontalLinesShape = new SectionalForcesHorizontalLines(CanvasCoordinateStart, CanvasCoordinateEnd, sectionalForcesPoints, SectionalForce.IsPositiveRightWards);
                Children.Add(sectionalForceHorizontalLinesShape);
            }

            var ls = SectionalForce.SectionalForces.OfType<SectionalForceShearForce>().ToList().AsReadOnly();
            // The main curve's largest absolute value is passed on, so the dashed design curve is
            // scaled to the same reference.
            DrawSectionalShearForcesVEd(ls, CanvasCoordinateStart, CanvasCoordinateEnd, sectionalForcesShape.AbsMaxValue);

            DrawSectionalForcesDescriptionToCanvas();
        }
    }

    private void DrawSectionalShearForcesVEd(IReadOnlyList<SectionalForceShearForce> result, Coordinate CanvasCoordinateStart, Coordinate CanvasCoordinateEnd, double yMax)
    {

        var list = new List<(double, double)>();
        foreach (var item in result)
        {
            list.Add((YCoordinateToCanvasCoordinate(item.Location), item.DesignValue));
        }

        // The dashed curve is skipped when every design value is zero.
        if (list.Any(item => item.Item2 != 0))
        {
            var sectionalForcesShape = new SectionalForcesShape(CanvasCoordinateStart, CanvasCoordinateEnd, list, SectionalForce.IsPositiveRightWards)
            {
                ReferenceAbsMaxValue = yMax
            };
            double[] arr = [5, 5];
            var values = new DoubleCollection(arr);
            sectionalForcesShape.StrokeDashArray = values;

            Children.Add(sectionalForcesShape);
        }
    }

    /// <summary>
    /// Labels the local maxima and minima of the curve next to their points.
    /// </summary>
    private void DrawSectionalForcesDescriptionToCanvas()
    {
        if (SectionalForce != null && SectionalForce.SectionalForces.Any() && SectionalForce.ShowTexts)
        {
            // The sign is flipped so labels land on the side where the curve is drawn.
            var transform = 1;
            if (SectionalForce.IsPositiveRightWards)
                transform = -1;

            var sectionalForces = BelveZa.Library.Models.SectionalForce.Create(SectionalForce.SectionalForces.Select(sf => (sf.Location, sf.Value)));

            var localMaximaMinima = sectionalForces.GetLocalMaximaMinima();

            var max = SectionalForce.SectionalForces.Max(item => Math.Abs(item.Value));
            // This is negative, because YMax maps to a smaller canvas Y. Example with height 500
            // and margin 0.2: 100 − 400 = −300, so a value equal to max sits 30 px left of centre
            // when transform is 1, and 30 px right when it is −1.
            var deltaY = YCoordinateToCanvasCoordinate(YMax) - YCoordinateToCanvasCoordinate(YMin);

            foreach (var item in localMaximaMinima)
            {
                // Values that round to zero, or that are no larger than 5% of the largest absolute
                // value, are not labelled. This keeps small peaks free of clutter.
                if (Math.Round(item.Value, 6) != 0 && Math.Abs(item.Value) > 0.05 * max)
                {
                    // The extremum is matched back to an input item by exact location and value,
                    // and only a match provides DisplayValue. Peaks with no match are skipped.
                    var sectionalForce = SectionalForce.SectionalForces.FirstOrDefault(sf => sf.Location == item.Location && sf.Value == item.Value);

                    if (sectionalForce == null)
                        continue;

                    var x = (sectionalForce.Value / max) * deltaY * 0.1 * transform + GetXCenterLine();
                    var point = new Coordinate(x, YCoordinateToCanvasCoordinate(sectionalForce.Location));
                    var description = new SectionalForcesDescription(point, 15);
                    description.DrawText(this, sectionalForce.DisplayValue);
                }
            }
        }

    }

    private void DrawImperfectionsToCanvas()
    {
        if (Imperfections != null && Imperfections.Imperfections.Any())
        {
            var CanvasCoordinateStart =
                CoordinateToCanvasCoordinateInCenterline(Imperfections.Imperfections.Min(item => item.Location));
            var CanvasCoordinateEnd =
                CoordinateToCanvasCoordinateInCenterline(Imperfections.Imperfections.Max(item => item.Location));

            var imperfectionPoints = new List<(double, double)>();
            foreach (var imperfection in Imperfections.Imperfections)
            {
                // Imperfection values are passed raw, together with their canvas Y. The shape is
                // drawn dashed with 5-on, 5-off strokes.
                imperfectionPoints.Add((YCoordinateToCanvasCoordinate(imperfection.Location), imperfection.Value));
            }

            var imperfectionsShape =
                new ImperfectionsShapes(CanvasCoordinateStart, CanvasCoordinateEnd, imperfectionPoints);
            double[] arr = [5, 5];
            var values = new DoubleCollection(arr);
            imperfectionsShape.StrokeDashArray = values;
            Children.Add(imperfectionsShape);
        }
    }

    private void DrawReactionsToCanvas()
    {

        var reactionFactory = new ReactionsFactory(Reactions);
        // Relies on supports having been added to the children earlier in the same update.
        var supports = Children.OfType<SupportShape>().ToList();
        foreach (var reaction in Reactions)
        {
            var supportShape = supports.Find(item => item.SupportHashCode == reaction.SupportHashCode);
            if (supportShape != null)
            {
                var location = supportShape.GetReactionPoint();
                var length = ActualHeight * 0.03;

                // A reaction counts as top only when its support's reference Y exactly equals the
                // canvas Y of YMax.
                var isTop = supportShape.ReferenceCoordinate.Y == CoordinateToCanvasCoordinateInCenterline(YMax).Y;

                var pointReactionShapes = reactionFactory.GetPointReactionsShapes(reaction, location, length, isTop);
                foreach (var pointLoadShape in pointReactionShapes)
                {
                    Children.Add(pointLoadShape);
                }

                // The moment symbol is turned half a turn from the support's rotation.
                var momentReactionShape = reactionFactory.GetMomentReactionsShape(reaction, location, length, supportShape.Rotation + 180);
                if (momentReactionShape != null)
                {
                    Children.Add(momentReactionShape);
                }

                var textList = new List<string>();
                var distancelength = ActualHeight * 0.1;

                // One line is written per non-null, non-zero component: N, then F, then M. The
                // lines are joined into a single block placed 10% of the height to the right of
                // the support.
                if (reaction.ReactionN != null && reaction.ReactionN != 0)
                    textList.Add("↑ " + reaction.DisplayValueN);
                if (reaction.ReactionF != null && reaction.ReactionF != 0)
                    textList.Add("← " + reaction.DisplayValueF);
                if (reaction.ReactionM != null && reaction.ReactionM != 0)
                    textList.Add("⤹ " + reaction.DisplayValueM);

                if (textList.Any())
                {
                    var message = string.Join("\n", textList);
                    var messageLocation = new Coordinate(supportShape.ReferenceCoordinate.X + distancelength, location.Y);
                    var reactionDescription = new ReactionDescription(messageLocation, 15);
                    reactionDescription.DrawText(this, message);
                }
            }
        }
    }

    private PositionType GetPositionType(double location)
    {
        if (location == YMin)
            return PositionType.Start;
        if (location == YMax)
            return PositionType.End;
        return PositionType.Intermediate;
    }

    /// <summary>
    ///     Draws top and bottom column line
    /// </summary>
    private void DrawColumnLine()
    {
        var line = new System.Windows.Shapes.Line();
        line.Stroke = Brushes.Black;
        var coordStart = CoordinateToCanvasCoordinateInCenterline(YMin);
        var coordEnd = CoordinateToCanvasCoordinateInCenterline(YMax);
        line.X1 = coordStart.X;
        line.X2 = coordEnd.X;
        line.Y1 = coordStart.Y;
        line.Y2 = coordEnd.Y;
        line.StrokeThickness = 2;

        Children.Add(line);
    }

    /// <summary>
    /// Same endpoints as the column line, drawn thinner in red. It is added last in UpdateCanvas,
    /// so it paints over everything else.
    /// </summary>
    private void DrawSelfWeightLine()
    {
        var line = new System.Windows.Shapes.Line();
        line.Stroke = Brushes.Red;
        var coordStart = CoordinateToCanvasCoordinateInCenterline(YMin);
        var coordEnd = CoordinateToCanvasCoordinateInCenterline(YMax);
        line.X1 = coordStart.X;
        line.X2 = coordEnd.X;
        line.Y1 = coordStart.Y;
        line.Y2 = coordEnd.Y;
        line.StrokeThickness = 1;

        Children.Add(line);
    }

    /// <summary>
    /// Requires a column element and at least two distinct values among every input's Y extents.
    /// This is the same set GetMeasurePoints ticks, so the measure line has a real span.
    /// </summary>
    private bool IsCanvasValid()
    {
        if (DataInputs.Any() && DataInputs.OfType<ColumnElementInput>().Any())
        {
            var y = new List<double>();
            y.AddRange(DataInputs.Select(item => item.GetYMax()));
            y.AddRange(DataInputs.Select(item => item.GetYMin()));
            y = y.Distinct().ToList();

            return y.Count >= 2;
        }
        return false;
    }

    /// <summary>
    /// Tiles rotated, faint text in a checkerboard on a 200 × 150 px grid. A cell is drawn only
    /// when the row and column parities match. In column x = 20, rows 100 and 400 are drawn. In
    /// column x = 220, row 250 is drawn.
    /// </summary>
    private void DrawWaterMarks(string text)
    {
        var horizOffset = false;
        for (var x = 20; x < ActualWidth; x += 200)
        {
            var offset = false;
            // Rows continue 150 px past the height, so rotated text also covers the bottom edge.
            for (var y = 100; y < ActualHeight + 150; y += 150)
            {
                if (horizOffset == offset)
                {
                    var block = new TextBlock();
                    block.Text = text;
                    block.FontSize = 28;
                    block.FontWeight = FontWeights.ExtraBlack;
                    block.Foreground = Brushes.Blue;
                    block.Opacity = 0.06;
                    SetTop(block, y);
                    SetLeft(block, x);
                    // ZIndex −1 keeps the watermarks behind every other child.
                    SetZIndex(block, -1); // linhas ficam por cima
                    Children.Add(block);
                    block.RenderTransform = new RotateTransform(-22.5);
                }

                offset = !offset;
            }

            horizOffset = !horizOffset;
        }
    }

    /// <summary>
    /// Same checkerboard as DrawWaterMarks, with smaller text on an 80 × 120 px grid. Columns stop
    /// 30 px short of the right edge.
    /// </summary>
    private void DrawSmallWaterMarks(string text)
    {
        var horizOffset = false;
        for (var x = 0; x < ActualWidth - 30; x += 80)
        {
            var offset = false;
            for (var y = 70; y < ActualHeight + 90; y += 120)
            {
                if (horizOffset == offset)
                {
                    var block = new TextBlock();
                    block.Text = text;
                    block.FontSize = 20;
                    block.FontWeight = FontWeights.ExtraBlack;
                    block.Foreground = Brushes.Blue;
                    block.Opacity = 0.06;
                    SetTop(block, y);
                    SetLeft(block, x);
                    SetZIndex(block, -1); // linhas ficam por cima
                    Children.Add(block);
                    block.RenderTransform = new RotateTransform(-22.5);
                }

                offset = !offset;
            }

            horizOffset = !horizOffset;
        }
    }

    private void DrawTopCircleText(string text)
    {
        var ellipse = new System.Windows.Shapes.Ellipse();
        // Example with height 500 and margin 0.2: the diameter is 30, the top is 500 × 0.05 = 25
        // and the font size is 15.
        var diametro = ActualHeight * 0.06;
        ellipse.Stroke = Brushes.Black;
        ellipse.Width = diametro;
        ellipse.Height = diametro;
        var EllipseCoordinate = new Coordinate(GetXCenterLine() - diametro / 2, ActualHeight * (_topBottomMargin / 4));
        SetLeft(ellipse, EllipseCoordinate.X);
        SetTop(ellipse, EllipseCoordinate.Y);
        ellipse.StrokeThickness = 1;
        Children.Add(ellipse);

        var textBlock = new TextBlock();
        textBlock.Foreground = Brushes.Black;
        textBlock.FontSize = diametro / 2;
        // The string returned here is measured through a plain TextBlock of the same size to
        // centre the text horizontally.
        var limitetext = textBlock.SetTextWithSubscript(text);
        var auxText = new TextBlock { Text = limitetext, FontSize = diametro / 2 };
        SetTop(textBlock, EllipseCoordinate.Y + auxText.MeasureString().Height / 4);
        SetLeft(textBlock, GetXCenterLine() - auxText.MeasureString().Width / 2);
        Children.Add(textBlock);
    }

    private void DrawMeasureLine(double fontsize, UnitConverter<Lenght> converter, bool showUnit = false)
    {
        var measurePoints = GetMeasurePoints();
        foreach (var point in measurePoints)
        {
            DrawMeasurementPoint(point, fontsize, converter, showUnit);
        }
    }

    /// <summary>
    /// Collects every input's top and bottom, with duplicates removed. The order follows the
    /// inputs.
    /// </summary>
    private IEnumerable<double> GetMeasurePoints()
    {
        var list = new List<double>();
        foreach (var item in DataInputs)
        {
            list.Add(item.GetYMax());
            list.Add(item.GetYMin());
        }

        return list.Distinct();
    }

    /// <summary>
    /// Draws a 10 px horizontal tick centred on the column at this height. The formatted value
    /// starts 10 px to its right, and it is centred vertically on the tick by its measured height.
    /// </summary>
    private void DrawMeasurementPoint(double point, double fontsize, UnitConverter<Lenght> converter, bool showUnit = false)
    {
        // Line from question
        var line = new System.Windows.Shapes.Line();
        line.Stroke = Brushes.Black;
        var coordStart = CoordinateToCanvasCoordinateInCenterline(point);
        line.X1 = coordStart.X - 5;
        line.X2 = coordStart.X + 5;
        line.Y1 = coordStart.Y;
        line.Y2 = coordStart.Y;
        line.StrokeThickness = 2;
        Children.Add(line);

        // Write Value
        var textBlock = new TextBlock()
        {
            Foreground = Brushes.Black,
            FontSize = fontsize,
            Text = converter.GetDisplayString(point, showUnit)
        };
        SetTop(textBlock, coordStart.Y - textBlock.MeasureString().Height / 2);
        SetLeft(textBlock, coordStart.X + 10);
        Children.Add(textBlock);
    }

    private void GetMouseYCoordinate_MouseMove(object sender, MouseEventArgs e)
    {

        var position = e.GetPosition(this);
        // Only points inside about 20% to 80% of both height and width are reported. The band is
        // fixed and does not follow _topBottomMargin.
        if (ActualHeight * 0.199 < position.Y && ActualHeight * 0.801 > position.Y)
        {
            if (ActualWidth * 0.2 < position.X && ActualWidth * 0.8 > position.X)
            {
                // The X position is ignored. Only the inverse Y mapping gives the reported value.
                var y = CanvasCoordinateToYCoordinate(new Coordinate(position.X, position.Y));
                MouseYPositionEvent?.Invoke(y, e);
            }
        }


    }

    /// <summary>
    /// Puts the "x" label at the bottom of the column, where YMin maps, centred on the centre line.
    /// </summary>
    private void WriteMeasureXText(double fontsize)
    {
        var coordStart = CoordinateToCanvasCoordinateInCenterline(YMin);
        var textBlock = new TextBlock();
        textBlock.Foreground = Brushes.Black;
        textBlock.FontSize = fontsize;
        var limitetext = textBlock.SetTextWithSubscript("x");
        var auxText = new TextBlock { Text = limitetext, FontSize = fontsize };
        SetTop(textBlock, coordStart.Y);
        SetLeft(textBlock, GetXCenterLine() - auxText.MeasureString().Width / 2);
        Children.Add(textBlock);
    }

    /// <summary>
    /// Uses the same font size as the circle text, 3% of the height. The title is centred and
    /// placed at the very top.
    /// </summary>
    private void WriteTitleText(string text)
    {
        var diametro = ActualHeight * 0.06;

        var textBlock = new TextBlock();
        textBlock.Foreground = Brushes.Black;
        textBlock.FontSize = diametro / 2;
        var limitetext = textBlock.SetTextWithSubscript(text);
        var auxText = new TextBlock { Text = limitetext, FontSize = diametro / 2 };
        SetTop(textBlock, 0);
        SetLeft(textBlock, GetXCenterLine() - auxText.MeasureString().Width / 2);
        Children.Add(textBlock);
    }
}
