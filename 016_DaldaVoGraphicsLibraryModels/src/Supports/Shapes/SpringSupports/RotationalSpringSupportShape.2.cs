/*
 * Wraps a single rotational spring inner shape, at default size and at the origin, in a
 * SpringSupportShape. The constructor applies the main rotation and then registers
 * PointFixedSpringSupportImplementation as the strategy, with object as the unused second part
 * type.
 */
using System.Windows;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.RotationalSpringSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.PointFixedSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.NonSpringSupportImplenetations.PointIntermediateSupportImplementations;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

public class RotationalSpringSupportShape : SpringSupportShape
{
    public RotationalSpringSupportShape(Coordinate point, double size, double rotation)
    : base(point, size, rotation)
    {
        var RotationalSpringSupportShape = new RotationalSpringSupportInnerShape(
            size: SpringSupportShape.SIZE_DEFAULT,
            point: new Coordinate(0, 0));

        // The inner shape is added before the rotation step so that it is included when the group
        // is turned.
        Children.Add(RotationalSpringSupportShape);
        CreateShape();
        SetMemberRotationsAccordingToMainRotation(point);

        SetCloneAndStrategyOfThisSupport<
                RotationalSpringSupportInnerShape,
                object,
                PointFixedSpringSupportImplementation
            >();
    }

    /// <summary>
    /// Left empty because the single inner shape needs no offset, so the CreateShape call in the
    /// constructor has no effect here.
    /// </summary>
    protected override void CreateShape()
    {

    }
}
