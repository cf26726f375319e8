/*
 * For SXS, an intermediate position gets SpringFixedSpringIntermediateSXSSupportShape at 0
 * degrees. Every other position gets VerticalAndRotationalSpringSupportShape built from the
 * position type itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.TwoOrMoreSprings
{
    internal class SupportsFactorySXS : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new SpringFixedSpringIntermediateSXSSupportShape(referenceCoordinate, size, 0);
            else
                return new VerticalAndRotationalSpringSupportShape(referenceCoordinate, size, positionType);
        }
    }
}
