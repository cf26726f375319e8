using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DaldaVo.Graphics.Library.Models;
using DaldaVo.Graphics.Library.Models.Reaction.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.ForTesting;

/// <summary>
/// A canvas that lays out one instance of each support shape in a grid so that drawing and reaction
/// points can be checked by eye.
/// </summary>
public class DaldaVoSupportsCanvas : Canvas
{
    /// <summary>
    /// Depends on ActualWidth and ActualHeight, so it must run after the canvas has been laid out.
    /// Before layout both are 0, and every shape and dot collapses onto the origin with size 0.
    /// </summary>
    public void CreateDisplayTestAllSupports()
    {
        // Clearing first lets the method be called again, for example after a resize, without
        // stacking a second copy of every shape.
        Children.Clear();
        // Row positions are 8%, 21%, 34%, 47%, 60%, 73% and 86% of the height, 13 points apart;
        // for a height of 1000 they are 80, 210, …, 860.
        var y1 = ActualHeight * 0.08;
        var y2 = ActualHeight * 0.21;
        var y3 = ActualHeight * 0.34;
        var y4 = ActualHeight * 0.47;
        var y5 = ActualHeight * 0.60;
        var y6 = ActualHeight * 0.73;
        var y7 = ActualHeight * 0.86;
        // x1 is the full width, and columns sit at 0.1, 0.3, 0.5, 0.7 and 0.9 of it; for a width
        // of 800 they fall at 80, 240, 400, 560 and 720.
        var x1 = ActualWidth;
        // Every shape gets the same size, 5% of the height; for a height of 1000 that is 50.
        var size = ActualHeight * 0.05;

        // first row

        /**
         * Fixed Intermediate support
         * 
         */

        var supportSize = size;
        var supportRotation = 0;
        // Each entry follows the same pattern. The shape is placed at a grid point, one purple dot
        // marks its reaction point and another marks the grid point, so any offset between the two
        // is visible.
        var fixedIntermediateSupportShape = new FixedIntermediateSupportShape(new Coordinate(x1 * 0.1, y1), supportSize, supportRotation);
        // The Canvas draws children in the order they are added. Here the dot is added before the
        // shape and can be covered by it.
        AddFocusDotForTestWithCoordinate(fixedIntermediateSupportShape.GetReactionPoint());
        Children.Add(fixedIntermediateSupportShape);
        // Only this first entry also draws a test point load, at its reaction point. The 180
        // passed here is negated to -180 inside AddTestPointLoadAtCoordinate.
        AddTestPointLoadAtCoordinate(fixedIntermediateSupportShape.GetReactionPoint(), supportSize, 180);
        AddFocusDotForTest(x1 * 0.1, y1);


        /**
         * Fixed Support
         * 
         */

        var fixedSupportShape = new FixedSupportShape(new Coordinate(x1 * 0.3, y1), size: size, rotation: -90);
        AddFocusDotForTestWithCoordinate(fixedSupportShape.GetReactionPoint());
        Children.Add(fixedSupportShape);
        AddFocusDotForTest(x1 * 0.3, y1);

        /**
         *  Intermediate rotational support
         * 
         */
        var intermediateRotationalSupport = new IntermediateRotationalSupportShape(new Coordinate(x1 * 0.5, y1), size, 90);
        // From this entry on, the shape is added before its reaction dot, so the dot draws on top
        // of it.
        Children.Add(intermediateRotationalSupport);
        AddFocusDotForTestWithCoordinate(intermediateRotationalSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.5, y1);

        /**
         * 
         *  RollerSupport
         * 
         */

        var rollerSupport = new RollerSupportShape(new Coordinate(x1 * 0.7, y1), size: size, rotation: 90);
        Children.Add(rollerSupport);
        AddFocusDotForTestWithCoordinate(rollerSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.7, y1);

        /**
         * 
         *  Rotational spring support
         * 
         */

        var rotationalSpringSupport = new RotationalSpringSupportShape(new Coordinate(x1 * 0.9, y1), size: size, rotation: 0);
        // Spring supports take the same placement, size and rotation arguments as the non-spring
        // ones, so they fit the same grid.
        Children.Add(rotationalSpringSupport);
        AddFocusDotForTestWithCoordinate(rotationalSpringSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.9, y1);

        // second row

        /**
         * start simple support
         * 
         */

        var startSimpkeSupport = new SimpleSupportShape(new Coordinate(x1 * 0.3, y2), size: size, rotation: 90);
        // The second row starts at column 0.3, which leaves column 0.1 of this row empty.
        Children.Add(startSimpkeSupport);
        AddFocusDotForTestWithCoordinate(startSimpkeSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.3, y2);

        /**
         * intermediate vertical and rotational spring support
         * 
         */

        var intermediateVerticalAndRotationalSupport = new VerticalAndRotationalSpringSupportShape(new Coordinate(x1 * 0.5, y2), size: size, rotation: 0);
        Children.Add(intermediateVerticalAndRotationalSupport);
        AddFocusDotForTestWithCoordinate(intermediateVerticalAndRotationalSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.5, y2);

        /**
         * 
         * Intermediate Vertically fixed rotational spring Support
         * 
         */

        var intermediateVerticallyFixedRotationalSupport = new VerticallyFixedRotationalSpringSupportShape(new Coordinate(x1 * 0.7, y2), size: size, rotation: 0);
        Children.Add(intermediateVerticallyFixedRotationalSupport);
        AddFocusDotForTestWithCoordinate(intermediateVerticallyFixedRotationalSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.7, y2);


        /**
         * 
         * Intermediate verttical spring Springsupport
         * 
         */
        var intermediateVerticalSpringRotationallyFixedSportShape = new VerticalSpringRotationallyFixedShape(new Coordinate(x1 * 0.9, y2), size: size, rotation: 0);
        Children.Add(intermediateVerticalSpringRotationallyFixedSportShape);
        AddFocusDotForTestWithCoordinate(intermediateVerticalSpringRotationallyFixedSportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.9, y2);

        // third row

        var simpkeStartSpringVerticalshape = new VerticalSpringSupportShape(new Coordinate(x1 * 0.1, y3), size: size, rotation: 0);
        // The third row fills all five columns with rotation 0 and mixes spring and roller
        // combinations.
        Children.Add(simpkeStartSpringVerticalshape);
        AddFocusDotForTestWithCoordinate(simpkeStartSpringVerticalshape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.1, y3);

        // This is the same FixedRollerFFXSupportShape composite whose roller and fixed parts are
        // stacked in its own constructor.
        var startFixedRollerSupportHorizontal = new FixedRollerFFXSupportShape(new Coordinate(x1 * 0.3, y3), size: size, rotation: 0);
        Children.Add(startFixedRollerSupportHorizontal);
        AddFocusDotForTestWithCoordinate(startFixedRollerSupportHorizontal.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.3, y3);


        var intermediateRollerSupportHorizontal = new RollerXFFSupportShape(new Coordinate(x1 * 0.5, y3), size: size, rotation: 0);
        Children.Add(intermediateRollerSupportHorizontal);
        AddFocusDotForTestWithCoordinate(intermediateRollerSupportHorizontal.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.5, y3);

        var intermediateFixedRollerSupport = new FixedRollerFXXSupportShape(new Coordinate(x1 * 0.7, y3), size: size, rotation: 0);
        Children.Add(intermediateFixedRollerSupport);
        AddFocusDotForTestWithCoordinate(intermediateFixedRollerSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.7, y3);

        var simpleSpringRollerHintermediateSFSSupport = new SpringRollerSFFSupport(new Coordinate(x1 * 0.9, y3), size: size, rotation: 0);
        Children.Add(simpleSpringRollerHintermediateSFSSupport);
        AddFocusDotForTestWithCoordinate(simpleSpringRollerHintermediateSFSSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.9, y3);

        // forth row

        var startSpringRollerSupport = new SpringRollerFixedSFXSupport(new Coordinate(x1 * 0.1, y4), size: size, rotation: 0);
        Children.Add(startSpringRollerSupport);
        AddFocusDotForTestWithCoordinate(startSpringRollerSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.1, y4);

        // These four constructors are called without a rotation argument, unlike the rest of the
        // grid.
        var springIntermediateSXFSupport = new SpringIntermediateSXFSupport(new Coordinate(x1 * 0.3, y4), size: size);
        Children.Add(springIntermediateSXFSupport);
        AddFocusDotForTestWithCoordinate(springIntermediateSXFSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.3, y4);

        var springRollerIntermediateSFFSupport = new SpringRollerIntermediateSFFSupport(new Coordinate(x1 * 0.5, y4), size: size);
        Children.Add(springRollerIntermediateSFFSupport);
        AddFocusDotForTestWithCoordinate(springRollerIntermediateSFFSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.5, y4);

        var springRollerFixedIntermediateSFXSupportt = new SpringRollerFixedIntermediateSFXSupport(new Coordinate(x1 * 0.7, y4), size: size);
        Children.Add(springRollerFixedIntermediateSFXSupportt);
        AddFocusDotForTestWithCoordinate(springRollerFixedIntermediateSFXSupportt.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.7, y4);

        var springFixedIntermidiateSXXSupport = new SpringFixedIntermidiateSXXSupport(new Coordinate(x1 * 0.9, y4), size: size);
        Children.Add(springFixedIntermidiateSXXSupport);
        AddFocusDotForTestWithCoordinate(springFixedIntermidiateSXXSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.9, y4);

        // fifth row

        var springRollerSpringStartorEndSupportShape = new SpringRollerSpringSFSSupportShape(new Coordinate(x1 * 0.1, y5), size: size, rotation: 0);
        // The fifth and sixth rows fill all five columns; every shape uses rotation 0 except the
        // SSX support at 180 in the sixth row.
        Children.Add(springRollerSpringStartorEndSupportShape);
        AddFocusDotForTestWithCoordinate(springRollerSpringStartorEndSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.1, y5);

        var springRollerSpringIntermediateSupport = new SpringRollerSpringIntermediateSFSSupportShape(new Coordinate(x1 * 0.3, y5), size: size, rotation: 0);
        Children.Add(springRollerSpringIntermediateSupport);
        AddFocusDotForTestWithCoordinate(springRollerSpringIntermediateSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.3, y5);

        var fixedFreeSpringXFSSupportShape = new FixedFreeSpringXFSSupportShape(new Coordinate(x1 * 0.5, y5), size: size, rotation: 0);
        Children.Add(fixedFreeSpringXFSSupportShape);
        AddFocusDotForTestWithCoordinate(fixedFreeSpringXFSSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.5, y5);

        var fixedFreeSpringIntermediateXFSSupportShape = new FixedFreeSpringIntermediateXFSSupportShape(new Coordinate(x1 * 0.7, y5), size: size, rotation: 0);
        Children.Add(fixedFreeSpringIntermediateXFSSupportShape);
        AddFocusDotForTestWithCoordinate(fixedFreeSpringIntermediateXFSSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.7, y5);

        var springSpringFreeSSFSupportShape = new SpringSpringFreeSSFSupportShape(new Coordinate(x1 * 0.9, y5), size: size, rotation: 0);
        Children.Add(springSpringFreeSSFSupportShape);
        AddFocusDotForTestWithCoordinate(springSpringFreeSSFSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.9, y5);

        // sixth row

        var springSpringFreeIntermediateSSFSupportShape = new SpringSpringFreeIntermediateSSFSupportShape(new Coordinate(x1 * 0.1, y6), size: size, rotation: 0);
        Children.Add(springSpringFreeIntermediateSSFSupportShape);
        AddFocusDotForTestWithCoordinate(springSpringFreeIntermediateSSFSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.1, y6);

        var springSpringSpringSSSSupportShape = new SpringSpringSpringSSSSupportShape(new Coordinate(x1 * 0.3, y6), size: size, rotation: 0);
        Children.Add(springSpringSpringSSSSupportShape);
        AddFocusDotForTestWithCoordinate(springSpringSpringSSSSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.3, y6);


        var springSpringSpringIntermediateSSSupport = new SpringSpringSpringIntermediateSSSSupport(new Coordinate(x1 * 0.5, y6), size: size, rotation: 0);
        Children.Add(springSpringSpringIntermediateSSSupport);
        AddFocusDotForTestWithCoordinate(springSpringSpringIntermediateSSSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.5, y6);

        // This is the only shape in the lower rows drawn upside down, at 180.
        var springSpringFixedSSXSupport = new SpringSpringFixedSSXSupport(new Coordinate(x1 * 0.7, y6), size: size, rotation: 180);
        Children.Add(springSpringFixedSSXSupport);
        AddFocusDotForTestWithCoordinate(springSpringFixedSSXSupport.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.7, y6);

        var springSpringFixedIntermediateSSXSupportShape = new SpringSpringFixedIntermediateSSXSupportShape(new Coordinate(x1 * 0.9, y6), size: size, rotation: 0);
        Children.Add(springSpringFixedIntermediateSSXSupportShape);
        AddFocusDotForTestWithCoordinate(springSpringFixedIntermediateSSXSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.9, y6);

        //seventh row
        
        var springFixedSpringIntermediateSXSSupportShape = new SpringFixedSpringIntermediateSXSSupportShape(new Coordinate(x1 * 0.1, y7), size: size, rotation: 0);
        // The seventh row holds a single shape in column 0.1.
        Children.Add(springFixedSpringIntermediateSXSSupportShape);
        AddFocusDotForTestWithCoordinate(springFixedSpringIntermediateSXSSupportShape.GetReactionPoint());
        AddFocusDotForTest(x1 * 0.1, y7);

    }

    /// <summary>
    /// Draws a 4-unit purple circle centred on (x, y). Children of a Canvas sit at Left/Top 0
    /// unless set otherwise, so the Margin alone moves the circle.
    /// </summary>
    private void AddFocusDotForTest(double x, double y)
    {
        var diameter = 4d;

        var focusDot = new Ellipse()
        {
            Stroke = Brushes.Purple,
            Fill = Brushes.Purple,
            Width = diameter,
            Height = diameter
        };

        // The circle is shifted by half its diameter so that its centre, not its corner, falls on
        // the point; for example, (100, 50) gives a margin of (98, 48).
        var left = x - diameter / 2;
        var top = y - diameter / 2;

        focusDot.Margin = new Thickness(left, top, 0, 0);

        Children.Add(focusDot);
    }
    /// <summary>
    /// Lets a shape's reaction point, given as a Coordinate, be marked directly.
    /// </summary>
    private void AddFocusDotForTestWithCoordinate(Coordinate point)
    {

        AddFocusDotForTest(point.X, point.Y);

    }

    /// <summary>
    /// Places a unit-weight point reaction with empty text at the given point. The rotation is
    /// negated before it is passed on.
    /// </summary>
    private void AddTestPointLoadAtCoordinate(Coordinate point, double size, double rotation)
    {
        var pointLoad = new PointReactionShape(
            canvasCoordinate: point,
            weight: 1,
            size: size,
            rotation: -rotation, "", false
        );
        

        Children.Add(pointLoad);
        // The shape's TextBlock is added as a separate child next to the shape so that it also
        // appears on the canvas.
        Children.Add(pointLoad.TextBlock);
    }
}
