/*
 * For XSS, returns VerticalAndRotationalSpringSupportShape at a fixed -90 degrees through its
 * angle constructor. The position type is ignored, so every position draws alike.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.TwoOrMoreSprings
{
    internal class SupportsFactoryXSS : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new VerticalAndRotationalSpringSupportShape(referenceCoordinate, size, -90);
        }
    }
}
