/*
 * Stacks a vertical spring inner shape above a rotational spring inner shape, both at default
 * size, inside one SpringSupportShape. The constructor places both parts, then applies the main
 * rotation. It then registers PointFixedSpringSupportImplementation, passing a tuple of the two
 * inner types as the first type argument so that both parts are covered.
 */
using System.Windows;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.SimpleSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.RotationalSpringSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.SpringSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.NonSpringSupportImplenetations.PointIntermediateSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.PointFixedSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

public class VerticalAndRotationalSpringSupportShape : SpringSupportShape
{
    public VerticalAndRotationalSpringSupportShape(Coordinate point, double size, double rotation)
    : base(point, size, rotation)
    {
        var verticalSpringSupportShape = new VerticalSpringSupportInnerShape(
            point: new Coordinate(0, 0),
            rotation: 0,
            size: SpringSupportShape.SIZE_DEFAULT);

        // The rotational part sits 1.6 default sizes below the origin, under the vertical spring;
        // for a default size of 10 that is y = 16.
        var rotationalSpringSupportShape = new RotationalSpringSupportInnerShape(
            point: new Coordinate(0, SIZE_DEFAULT + 0.6 * SIZE_DEFAULT),
            rotation: 0,
            size: SpringSupportShape.SIZE_DEFAULT);

        // Both parts must be children before SetMemberRotationsAccordingToMainRotation runs, or
        // they would not be turned with the group.
        Children.Add(verticalSpringSupportShape);
        Children.Add(rotationalSpringSupportShape);

        CreateShape();
        SetMemberRotationsAccordingToMainRotation(point);

        SetCloneAndStrategyOfThisSupport<
                (VerticalSpringSupportInnerShape, RotationalSpringSupportInnerShape),
                object,
                PointFixedSpringSupportImplementation
            >();
    }

    /// <summary>
    /// Left empty because both parts are already placed through their constructor coordinates.
    /// </summary>
    protected override void CreateShape()
    {

    }
}
