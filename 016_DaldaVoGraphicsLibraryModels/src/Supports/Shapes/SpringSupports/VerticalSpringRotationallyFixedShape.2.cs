/*
 * Stacks a vertical spring inner shape above a fixed rotational spring inner shape, both at
 * default size, inside one SpringSupportShape. Both parts are placed, then the group is turned by
 * the main rotation. The support then registers PointFixedSpringSupportImplementation, using a
 * tuple of the two inner types.
 */
using System.Windows;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.RotationalSpringSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.SpringSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.NonSpringSupportImplenetations.PointIntermediateSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.PointFixedSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

public class VerticalSpringRotationallyFixedShape : SpringSupportShape
{
    public VerticalSpringRotationallyFixedShape(Coordinate point, double size, double rotation)
    : base(point, size, rotation)
    {
        var verticalSpringSupportShape = new VerticalSpringSupportInnerShape(
            point: new Coordinate(0, 0),
            rotation: 0,
            size: SpringSupportShape.SIZE_DEFAULT);

        // The lower part sits 1.785 default sizes below the origin, a little lower than the 1.6
        // used for the plain rotational spring; for a default size of 10 that is y = 17.85.
        var fixedRotationalSpringSupportShape = new FixedRotationalSpringSupportInnerShape(
            point: new Coordinate(0, SIZE_DEFAULT + 0.785 * SIZE_DEFAULT),
            rotation: 0,
            size: SpringSupportShape.SIZE_DEFAULT);

        // Both parts are added before the rotation step so that they are turned together.
        Children.Add(verticalSpringSupportShape);
        Children.Add(fixedRotationalSpringSupportShape);

        CreateShape();
        SetMemberRotationsAccordingToMainRotation(point);

        SetCloneAndStrategyOfThisSupport<
                (VerticalSpringSupportInnerShape, FixedRotationalSpringSupportInnerShape),
                object,
                PointFixedSpringSupportImplementation
            >();
    }

    /// <summary>
    /// Left empty because the offsets are given directly in the inner shapes' constructors.
    /// </summary>
    protected override void CreateShape()
    {

    }
}
